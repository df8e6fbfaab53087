public enum MonsterType
{
    Normal,
    Elite,
    Boss,
}
