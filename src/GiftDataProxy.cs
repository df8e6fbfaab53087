/*
 * Holds gift templates and finds them by Id with a scan that returns the first match, or by
 * position. Either lookup gives null when nothing matches or the index is at or past the end.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// GiftTemplate数据模型
/// </summary>
public class GiftDataProxy : FrontTemplateProxy<GiftTemplate>
{
    public GiftDataProxy()
        : base("GiftDataProxy")
    { }

    public GiftTemplate GetTemplateById(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Id == id)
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

    public GiftTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
