/*
 * Holds music beat templates and finds one by Id or by list position. The Id search runs in load
 * order, so the first row with that Id is returned, and both lookups give null when nothing fits.
 */
using System;
using UnityEngine;
using UNetPkg;

/// <summary>
/// MusicBeatTemplate数据对象
/// </summary>
public class MusicBeatProxy : FrontTemplateProxy<MusicBeatTemplate>
{
    public MusicBeatProxy()
        : base("MusicBeatProxy")
    { }

    public MusicBeatTemplate GetTemplateById(int id)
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

    public MusicBeatTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }
}
