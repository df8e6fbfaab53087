/*
 * Holds pet templates. Lookup by id matches each row's Type field and returns the first such row,
 * or null; lookup by index returns null at or past the end.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// PetTemplate数据模型
/// </summary>
public class PetDataProxy : FrontTemplateProxy<PetTemplate>
{
    public PetDataProxy()
        : base("PetDataProxy")
    { }

    public PetTemplate GetTemplateById(int id)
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

    public PetTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
