/*
 * Holds a second table of cottage templates, separate from CottageDataProxy but with the same
 * lookups. It returns the first row whose ChapterID equals the argument, or the row at an index,
 * and null when there is none.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// CottageTemplate数据模型
/// </summary>
public class UnlimitedCottageDataProxy : FrontTemplateProxy<CottageTemplate>
{
    public UnlimitedCottageDataProxy()
        : base("UnlimitedCottageDataProxy")
    { }

    public CottageTemplate GetTemplateById(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].ChapterID == id)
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

    public CottageTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
