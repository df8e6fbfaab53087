public enum MonsterType
{
    /// <summary>
    /// Only member, value 0, the enum default.
    /// </summary>
    Normal,
}
