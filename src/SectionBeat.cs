using System.Collections.Generic;

/// <summary>
/// A section of a level's beat map: its BPM and beats; an endless level's section holds groups of
/// beats picked at random instead.
/// </summary>
public class SectionBeat
{
    public float BPM = 120;
    public List<BeatInfor> Beats = new List<BeatInfor>();
    public List<List<BeatInfor>> InfiniteGroupBeatsList = new List<List<BeatInfor>>();

    /// <summary>
    /// Seconds from the start to two beats after the last one.
    /// </summary>
    public float GetDuration()
    {
        float last = 0;
        for (int i = 0; i < Beats.Count; i++)
        {
            if (Beats[i].Beat > last)
            {
                last = Beats[i].Beat;
            }
        }
        return (last + 2) * 60f / BPM;
    }
}
