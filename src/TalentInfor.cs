namespace DataTable
{
    /// <summary>
    /// A hero's talent in battle: fires when ratio (out of 1000) beats a roll; talentEffect is a
    /// percent (GOLD_ADD/SCORE_ADD), a value (ATK_DROP) or the buff's percent (BUFF, buff = buff id).
    /// </summary>
    public class TalentInfor
    {
        public int talentId;
        public string Name;
        public TalentType talentType;
        public int ratio;
        public int talentEffect;
        public int buff;

        public TalentInfor()
        {
        }

        public TalentInfor(UNetPkg.TalentTemplate template)
        {
            talentId = template.Id;
            Name = template.Name;
            talentType = (TalentType)template.Type;
            ratio = template.Ratio;
            talentEffect = template.Effect;
            buff = template.Buff;
        }
    }
}
