/*
 * Holds talent templates and returns the first row with a given Id, or the row at a list position.
 * null comes back for an unknown Id or for an index at or past Count.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// TalentTemplate数据模型
/// </summary>
public class TalentDataProxy : FrontTemplateProxy<TalentTemplate>
{
    public TalentDataProxy()
        : base("TalentTemplate")
    { }

    public TalentTemplate GetTemplateById(int id)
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

    public TalentTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
