/*
 * Holds string-keyed configuration rows, read either by their ID text or by their position.
 */
using UnityEngine;
using UNetPkg;


public class DataConfigProxy : FrontTemplateProxy<DataConfigTemplate>
{
    public DataConfigProxy(): base("DataConfigTemplate")
    { }

    public DataConfigTemplate GetTemplateById(string id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].ID == id)
            {
                return mData[i];
            }
        }
        return null;
    }

    public string GetDataConfigByID(DATA_CONFIG_DEFINES.ID id)
    {
        // The enum value is used directly as a list index, so row order must follow
        // DATA_CONFIG_DEFINES.ID, and a value past the end makes the indexer throw.
        return mData[(int)id].DATA;
    }

    public int GetDataCount()
    {
        return mData.Count;
    }

    public DataConfigTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
