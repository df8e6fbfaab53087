/*
 * Holds tower defence templates, found by Id or by list position, with null when there is no
 * match.
 */
using UnityEngine;
using UNetPkg;

public class TowerDefenceDataProxy : FrontTemplateProxy<TowerDefenceTemplate>
{
    public TowerDefenceDataProxy()
        : base("TowerDefenceDataProxy")
    {
    }

    public TowerDefenceTemplate GetTemplateById(int id)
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

    public TowerDefenceTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }

    public TowerDefenceTemplate GetTemplateByType(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            // Despite its name, this compares the argument with Id, so it returns the same row as
            // GetTemplateById.
            if (mData[i].Id == id)
            {
                return mData[i];
            }
        }
        return null;
    }
}
