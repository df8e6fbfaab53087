/*
 * Holds hero templates. GetTemplateById compares the argument with each row's Type field, not an
 * Id, and returns the first such row or null; GetTemplateByIndex reads by list position.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// HeroTemplate数据模型
/// </summary>
public class HeroDataProxy : FrontTemplateProxy<HeroTemplate>
{
    public HeroDataProxy()
        : base("HeroDataProxy")
    { }

    public HeroTemplate GetTemplateById(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Type == id)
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

    public HeroTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
