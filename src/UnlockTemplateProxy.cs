/*
 * Holds unlock templates and finds them by Id, by index, by type and target together, or as every
 * template of one type.
 */
using System.Collections.Generic;
using UnityEngine;
using UNetPkg;

public class UnlockTemplateProxy : FrontTemplateProxy<UnlockTemplate>
{
    public UnlockTemplateProxy()
        : base("UnlockTemplateProxy")
    { }

    public UnlockTemplate GetTemplateById(int id)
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

    public UnlockTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }

    public UnlockTemplate GetTemplate(UnlockType _unlocktype,int _target)
    {
        for (int i = 0; i < mData.Count; ++i)
        {
            // Both type and target must match, and the first such row is returned.
            if (mData[i].Type==(int)_unlocktype&&mData[i].Target == _target)
            {
                return mData[i];
            }
        }
        return null;
    }

    public List<UnlockTemplate> GetTemplateByUnlockType(UnlockType type)
    {
        // FindAll returns a new list, empty when no row matches, so callers can loop over it
        // without a null check.
        return mData.FindAll(x=>x.Type==(int)type);
    }
}
