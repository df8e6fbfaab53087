/*
 * Holds skill templates and returns the first row with a given Id, or the row at a list position.
 * null comes back for an unknown Id or for an index at or past Count.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// SkillTemplate数据模型
/// </summary>
public class SkillDataProxy : FrontTemplateProxy<SkillTemplate>
{
    public SkillDataProxy()
        : base("SkillTemplate")
    { }

    public SkillTemplate GetTemplateById(int id)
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

    public SkillTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
