/*
 * Holds task templates and looks them up by Id or by list position. An unknown Id, or an index at
 * or past the end, gives null, and when Ids repeat the first matching row wins.
 */
using UnityEngine;
using UNetPkg;

/// <summary>
/// 普通任务数据模型
/// 成就
/// 每日
/// 社交
/// </summary>
public class AchivementDataProxy : FrontTemplateProxy<TaskTemplate>
{
    public AchivementDataProxy()
        : base("AchivementDataProxy")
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
}
