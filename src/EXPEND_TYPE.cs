/// <summary>
/// What entering a cottage costs (first number of CottageTemplate.expend).
/// </summary>
public enum EXPEND_TYPE
{
    NONE = 0,
    POWER = 1,
    GOLD = 2,
}
