/*
 * Parses a beat-map text into SectionBeat objects, kept in file order. Each section holds its BPM,
 * its plain beats and its endless-mode groups. Parse reads the lines once and tracks the current
 * section and group. Count and GetItem expose the sections by index, and GetItem returns null when
 * the index is out of range.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A level's beat map, read from a text file:
///   section BPM        starts a section
///   group              starts an endless-mode group in the section
///   BEAT A|D MONSTER   a beat (beats from the section start), attack or defence, monster type
/// '#' starts a comment.
/// </summary>
public class LevelBeat
{
    private List<SectionBeat> mSections = new List<SectionBeat>();

    public int Count
    {
        get { return mSections.Count; }
    }

    public SectionBeat GetItem(int index)
    {
        if (index < 0 || index >= mSections.Count)
        {
            return null;
        }
        return mSections[index];
    }

    public static LevelBeat Parse(string text)
    {
        LevelBeat level = new LevelBeat();
        SectionBeat section = null;
        List<BeatInfor> group = null;
        // The text is split only on '\n'. The '\r' left at the end of a CRLF line is dropped by
        // the word split below.
        string[] lines = text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            int comment = line.IndexOf('#');
            if (comment >= 0)
            {
                line = line.Substring(0, comment);
            }
            string[] words = line.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // A section line closes any open group, so the beats that follow go back into the new
            // section's plain Beats.
            if (words[0] == "section")
            {
                section = new SectionBeat();
                section.BPM = float.Parse(words[1], CultureInfo.InvariantCulture);
                level.mSections.Add(section);
                group = null;
            }
            else if (words[0] == "group")
            {
                group = new List<BeatInfor>();
                // A group or beat line must come after some section line, because section is still
                // null until one is read.
                section.InfiniteGroupBeatsList.Add(group);
            }
            else
            {
                BeatInfor beat = new BeatInfor();
                beat.Beat = float.Parse(words[0], CultureInfo.InvariantCulture);
                // Any type word other than "D" counts as an attack. For example, "4.5 A 3" gives
                // beat 4.5, Attack, monster 3.
                beat.Type = words[1] == "D" ? BeatType.Defence : BeatType.Attack;
                beat.MonsterId = int.Parse(words[2]);
                // Once a group is open, every later beat joins it until the next group or section
                // line. The plain beats of that section cannot be resumed.
                if (group != null)
                {
                    group.Add(beat);
                }
                else
                {
                    section.Beats.Add(beat);
                }
            }
        }
        return level;
    }
}
