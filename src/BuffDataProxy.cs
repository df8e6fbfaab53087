/*
 * Holds buff templates and finds them by Id or by list position; AICommpnent.AddBuffer reads its
 * templates from here. A lookup by Id returns the first row with that Id, or null.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// BuffTemplate数据模型
/// </summary>
public class BuffDataProxy : FrontTemplateProxy<BuffTemplate>
{
    public BuffDataProxy()
        : base("BuffDataProxy")
    { }

    public BuffTemplate GetTemplateById(int id)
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

    public BuffTemplate GetTemplateByIndex(int index)
    {
        // Only the upper bound is checked: an index at or past Count gives null, and a negative
        // one reaches the List indexer, which throws.
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
