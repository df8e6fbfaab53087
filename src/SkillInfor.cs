using UNetPkg;

/// <summary>
/// A monster skill: what it does (mSkillType) and the beat the monster switches to (mSkillBeat).
/// </summary>
public class SkillInfor
{
    public int mSkillId;
    public SkillType mSkillType;
    public BeatType mSkillBeat;

    public SkillInfor(SkillTemplate template)
    {
        mSkillId = template.Id;
        mSkillType = (SkillType)template.Type;
        mSkillBeat = (BeatType)template.Beat;
    }
}
