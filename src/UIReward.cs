using UnityEngine;

/// <summary>
/// One day's slot of the login reward (UI7DayReward.loginreward). States as UI7DayReward sets
/// them: 0 or 1 ready (1 when the day's ad was watched), 2 claimed; a slot never set stays locked.
/// ItemId and Count are the slot's reward, set by the prefab; ItemId 0 is gold.
/// </summary>
public class UIReward : MonoBehaviour
{
    public const int STATE_LOCKED = -1;

    public int ItemId;
    public int Count;
    public UIButton ButtonGet;
    public GameObject ObjReady;
    public GameObject ObjClaimed;

    public int State = STATE_LOCKED;

    void Start()
    {
        EventDelegate.Add(ButtonGet.onClick, OnGet);
    }

    public void SetState(int state)
    {
        State = state;
        ObjReady.SetActive(state == 0 || state == 1);
        ObjClaimed.SetActive(state == 2);
    }

    /// <summary>
    /// A ready slot pays once: the day is marked claimed (loginReward 2) and counts toward the
    /// accumulated reward, then the panel redraws.
    /// </summary>
    void OnGet()
    {
        if (State != 0 && State != 1)
        {
            return;
        }

        int index = UI7DayReward.GetSingleton().loginreward.IndexOf(this);
        ProxyManager.playerDataProxy.GetReward(index);
        if (ItemId == 0)
        {
            ProxyManager.playerDataProxy.GoldChange(-Count, "LoginReward");
            UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", Count);
        }
        else
        {
            ProxyManager.bagDataProxy.AddItem(ItemId, Count);
        }

        PlayerDataPrefs.GetSingleton().GetPlayerData().DailyRewardCount++;
        Utility.SaveData();
        SetState(2);
        MessageDispatcher.PostMessage(RSMessageType.Update7DaysReward);
        UI7DayReward.GetSingleton().CheckAccumulatedReward();
    }
}
