/*
 * Runs local-clock bookkeeping: per-frame callbacks registered through AddUpdateExec, and catch-up
 * of timers stored in player data as a last-consumed timestamp. ResumeDailyRewardTime and
 * ResumeRecoverEnergyTime compare the current local second count with that timestamp and count the
 * whole periods that have passed. They apply those periods, then advance or reset the timestamp
 * before saving. The singleton is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System;
using UNetPkg;
using TEXT_DEFINES;
// 时间管理类，用来管理充能恢复，挂机等和本地时间相关的功能
public class TimeManager : MonoBehaviour {

    #region Singleton
    private static TimeManager instance = null;
    public static bool IsInitialized()
    {
        return (instance != null);
    }

    public static TimeManager GetSingleton()
    {
        return instance;
    }
    #endregion
    private float localTime;

    #region MonoBehaviour API
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    // Use this for initialization
    void Start()
    {
        localTime = Utility.GetCurrentLocalTime();
    }

    // Update is called once per frame
    void Update()
    {
        if (updateExec != null) updateExec();
    }

    /// <summary>
    /// Coroutine that requests a remote time page and, if the request reports an error, logs a
    /// warning and stops.
    /// </summary>
    IEnumerator GetRemoteServerTime()
    {
        WWW www = new WWW("http://www.time.ac.cn/stime.asp");
        yield return www; 
            
        if (www.error != null)
        {
            Debug.LogWarning(www.error);
            yield break;					// Terminate the coroutine execution here 
        }
        string time = www.text;
    }
    #endregion

    private Action updateExec;
    public void AddUpdateExec(Action action)
    {
        // Removing before adding keeps each callback registered once, so repeated calls do not
        // make it run several times per frame.
        updateExec -= action; updateExec += action;
    }

    public void RemoveUpdateExec(Action action)
    {
        updateExec -= action;
    }

    // 恢复可以领取VIP每日奖励的时间
    public void ResumeDailyRewardTime()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();

        // Nothing needs recovering while the reward is already available.
        if (playerData.DailyRewardFlag)
        {
            return;
        }

        long local = Utility.GetCurrentLocalSecTime();
        long recordTime = playerData.ConsumeDailyRewardTime;

        long dtime = local - recordTime;
        // A zero timestamp, or a clock that is not ahead of it, restarts the timer from now in the
        // else branch, and that branch does not save.
        if (dtime > 0 && recordTime != 0)
        {
            if (dtime != 0)
            {
                // Only whole periods count: with a limit of 3600 and 8000 elapsed, count is 2. The
                // early return leaves the flag false at this point, so setting it makes the reset
                // condition true, and the stored time ends at 0 rather than the advanced value.
                int count = (int)(dtime / GameDefine.DAILY_REWARD_AD_TIME_LIMIT);

                if (count != 0)
                {
                    bool isNeedResetTime = false;
                    if (!playerData.DailyRewardFlag)
                    {
                        isNeedResetTime = true;
                    }
                    playerData.DailyRewardFlag = true;
                    recordTime += count * GameDefine.DAILY_REWARD_AD_TIME_LIMIT;
                    playerData.ConsumeDailyRewardTime = recordTime;
                    if (isNeedResetTime && playerData.DailyRewardFlag)
                    {
                        playerData.ConsumeDailyRewardTime = 0;
                    }
                    MessageDispatcher.PostMessageWithParam(RSMessageType.UpdateDailyRewardTime, playerData.RecoveryDailyTime);
                    playerData.SaveDailyRewardData();
                }
            }
        }
        else
        {
            playerData.ConsumeDailyRewardTime = local;
        }

    }

    // 恢复能量时间
    public void ResumeRecoverEnergyTime()
    {
        if (ProxyManager.playerDataProxy.PowerFull())
        {
            return;
        }

        long local = Utility.GetCurrentLocalSecTime();
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        long recordTime = playerData.ConsumeEnergyTime;

        long dtime = local - recordTime;
        if (dtime > 0 && recordTime != 0)
        {
            if (dtime != 0)
            {
                // With PowerReveal at 300 and 1000 elapsed, count is 3 and PowerChange receives
                // -3. The stored time advances by 900, so the remaining 100 carry toward the next
                // point.
                int count = (int)(dtime / ProxyManager.dataConfigDataProxy.PowerReveal); 

                if (count != 0)
                {
                    bool isNeedResetTime = false;
                    if (!ProxyManager.playerDataProxy.PowerFull())
                    {
                        isNeedResetTime = true;
                    }
                    ProxyManager.playerDataProxy.PowerChange(-count, false);
                    recordTime += count * ProxyManager.dataConfigDataProxy.PowerReveal;
                    playerData.ConsumeEnergyTime = recordTime;
                    // Once power is full the timestamp is cleared to 0, so the next call restarts
                    // timing from the current time.
                    if (isNeedResetTime && ProxyManager.playerDataProxy.PowerFull())
                    {
                        playerData.ConsumeEnergyTime = 0;
                    }
                    MessageDispatcher.PostMessageWithParam(RSMessageType.UpdateEnergy, playerData.RecoverEnergyTime);
                    playerData.SaveEnergyData();
                }
            }
        }
        else
        {
            playerData.ConsumeEnergyTime = local;
        }
    }
}
