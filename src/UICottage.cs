using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cottage (level) of a chapter on the map: its number, lock and stars in the chosen
/// difficulty; a tap opens its brief through the map.
/// </summary>
public class UICottage : MonoBehaviour
{
    /// <summary>
    /// chapter * 1000 + position; UIStage fills it from the cottage's place unless the view sets it.
    /// </summary>
    public int mCottageID;
    public UISprite SpriteNumber;
    public GameObject ObjLock;
    public List<GameObject> mStars = new List<GameObject>();

    void OnClick()
    {
        if (UIMap.IsInitialized())
        {
            UIMap.GetSingleton().PopupCottage(mCottageID);
        }
    }

    public void Refresh(DIFFICULTY_MODE mode)
    {
        CottageData data = ProxyManager.cottageGameDataProxy.GetCottageData(mode, mCottageID);
        ObjLock.SetActive(data == null && mCottageID != GameDefine.GUIDE_COTTAGE_ID);
        for (int i = 0; i < mStars.Count; i++)
        {
            mStars[i].SetActive(data != null && i < data.task.Length && data.task[i] > 0);
        }
    }

    /// <summary>
    /// Shows the cottage at once in its current state (the end of its unlock animation).
    /// </summary>
    public void AppearImmediately()
    {
        gameObject.SetActive(true);
        Refresh(ProxyManager.cottageGameDataProxy.Difficulty);
    }
}
