/*
 * Holds item templates and looks one up by Id or by list position. Both lookups return null on no
 * match, and when Ids repeat the first row wins.
 */
using UnityEngine;
using UNetPkg;

public class ItemDataProxy : FrontTemplateProxy<ItemTemplate>
{
    public ItemDataProxy()
        : base("ItemTemplate")
    { }

    public ItemTemplate GetTemplateById(int id)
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

    public ItemTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
