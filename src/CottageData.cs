using System;

/// <summary>
/// The player's record of one unlocked cottage in one difficulty: its tasks done (task[i] > 0, one
/// star each), best score and times played. Kept in the save.
/// </summary>
[Serializable]
public class CottageData
{
    public int cottageID;
    public int[] task = new int[GameDefine.MAX_COTTAGE_TASK_COUNT];
    public int highScore;
    public int playCount;

    public CottageData()
    {
    }

    public CottageData(int id)
    {
        cottageID = id;
    }

    public void PlayOnce()
    {
        playCount++;
    }

    public int GetStarCount()
    {
        int count = 0;
        for (int i = 0; i < task.Length; i++)
        {
            if (task[i] > 0)
            {
                count++;
            }
        }
        return count;
    }
}
