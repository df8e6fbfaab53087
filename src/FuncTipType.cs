/// <summary>
/// Kinds of "something new" badges counted by FuncTipsDataProxy.
/// </summary>
public enum FuncTipType
{
    FuncTips_NewCottage,
    FuncTips_InfiniteLevel,
}
