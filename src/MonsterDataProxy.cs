/*
 * Holds monster templates and finds them by Type, by resource name or by position; each lookup
 * returns the first match, or null.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// MonsterTemplate数据模型
/// </summary>
public class MonsterDataProxy : FrontTemplateProxy<MonsterTemplate>
{
    public MonsterDataProxy()
        : base("MonsterDataProxy")
    { }

    public MonsterTemplate GetTemplateById(int id)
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

    public MonsterTemplate GetTemplateByResname(string name)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            // Compared with string ==, so the match is exact and case-sensitive.
            if (mData[i].Resources == name)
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

    public MonsterTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
