/*
 * Holds lottery templates keyed by the ID field and searched front to back, so the first equal ID
 * wins. A missing ID, or an index at or past the end, gives null.
 */
using UnityEngine;
using UNetPkg;

public class LotteryDataProxy : FrontTemplateProxy<LotteryTemplate>
{
    public LotteryDataProxy()
        : base("LotteryTemplate")
    { }

    public LotteryTemplate GetTemplateById(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].ID == id)
            {
                return mData[i];
            }
        }
        return null;
    }

    public int GetDataCount()
    {
        return mData.Count;
    }

    public LotteryTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }   
}
