/// <summary>
/// Where a quality frame is shown (UIUtility.GetBackBoardByQuality).
/// </summary>
public enum ParentType
{
    POP_REWARD,
}
