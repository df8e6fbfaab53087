/// <summary>
/// What an unlock rule opens; the values are UnlockTemplate.Type. Chapter and HardMode rules name a
/// chapter in Target, the cottage rules a cottage id.
/// </summary>
public enum UnlockType
{
    Chapter = 1,
    HiddenCottage = 2,
    HardMode = 3,
    HardCottage = 4,
}
