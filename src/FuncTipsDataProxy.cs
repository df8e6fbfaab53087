using System.Collections.Generic;

/// <summary>
/// Counts of the "something new" badges by kind; a change is posted as TipReresh with the kind.
/// </summary>
public class FuncTipsDataProxy
{
    private Dictionary<FuncTipType, int> mTips = new Dictionary<FuncTipType, int>();

    public FuncTipsDataProxy()
    {
    }

    public int GetTipCount(FuncTipType type)
    {
        int count;
        mTips.TryGetValue(type, out count);
        return count;
    }

    /// <summary>
    /// Sets the count to value when replace is asked, else adds value to it (never below 0).
    /// </summary>
    public void TipStatusRefresh(FuncTipType type, int value, bool replace)
    {
        int count = replace ? value : GetTipCount(type) + value;
        mTips[type] = count < 0 ? 0 : count;
        MessageDispatcher.PostMessageWithParam(RSMessageType.TipReresh, type);
    }
}
