/*
 * Holds cottage templates and finds one by chapter rather than by a row id. GetTemplateById
 * returns the first row whose ChapterID equals the argument, so later rows of the same chapter are
 * never returned by it.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// CottageTemplate数据模型
/// </summary>
public class CottageDataProxy : FrontTemplateProxy<CottageTemplate>
{
    public CottageDataProxy()
        : base("CottageDataProxy")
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
