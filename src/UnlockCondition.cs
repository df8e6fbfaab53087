/// <summary>
/// The condition of an unlock rule; the values are UnlockTemplate.Condition, Val its amount.
/// </summary>
public enum UnlockCondition
{
    PreCottage = 1,
    StarCurChapter = 2,
    StarPreChapter = 3,
}
