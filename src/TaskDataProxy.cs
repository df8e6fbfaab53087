/*
 * Holds task templates, looks them up by Id or by position, and counts the tasks whose Id falls
 * within fixed numeric bands.
 */
using UnityEngine;
using UNetPkg;

public class TaskDataProxy : FrontTemplateProxy<TaskTemplate>
{
    public TaskDataProxy()
        : base("TaskTemplate")
    { }

    public TaskTemplate GetTemplateById(int id)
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

    /// <summary>
    /// Same scan as GetTemplateById, reporting only whether a row was found.
    /// </summary>
    public bool ExistTemplateById(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Id == id)
            {
                return true;
            }
        }
        return false;
    }

    public int GetDataCount()
    {
        return mData.Count;
    }

    public TaskTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }

    int likeTaskcount=0;
    public int GetLikeTaskCount()
    {
        // The count is cached once it is positive. A zero result is recomputed on every call, and
        // rows added after caching are not counted.
        if (likeTaskcount > 0)
        {
            return likeTaskcount;
        }
        for (int i = 0; i < mData.Count; i++)
        {
            // Both bounds are exclusive: Ids 300001 and 399999 count, while 300000 and 400000 do
            // not.
            if ((mData[i].Id > 300000) && (mData[i].Id < 400000))
            {
                likeTaskcount++;
            }
        }
        return likeTaskcount;
    }

    int inviteTaskcount=0;
    public int GetInviteTaskCount()
    {
        if (inviteTaskcount > 0)
        {
            return inviteTaskcount;
        }
        for (int i = 0; i < mData.Count; i++)
        {
            // Ids 200001 to 299999 count here, and 300000 falls in neither band.
            if ((mData[i].Id > 200000) && (mData[i].Id < 300000))
            {
                inviteTaskcount++;
            }
        }
        return inviteTaskcount;
    }
}
