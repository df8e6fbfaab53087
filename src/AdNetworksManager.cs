/*
 * Routes ad requests to YomobManager and applies the reward for each finished ad. IsAvailable and
 * Show forward only on Android, and Fetch also in the Windows editor; elsewhere IsAvailable
 * returns the static AdTest flag. AdFinish stores the watch source in the static WayofWatch, bumps
 * a per-source counter on the player data and grants the matching reward. RecordWayofWatchAd later
 * reads that same static to send an analytics scene tag. Pause and Resume suspend and restore FMOD
 * audio, and PauseState makes Resume do nothing when no pause came first.
 */
using System;
using UnityEngine;

public class AdNetworksManager : MonoBehaviour {

    public System.Action LookedAd;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetSingleton returns null before Awake or after
    /// destruction; IsInitialized tests exactly this.
    /// </summary>
    private static AdNetworksManager _instance = null;

    public static AdNetworksManager GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
    }

    /// <summary>
    /// Written by AdFinish and read by RecordWayofWatchAd, so analytics reports the source of the
    /// most recently finished ad.
    /// </summary>
    public static WAY_OF_WATCH WayofWatch;

    public static bool AdTest = false;

    public static bool TestAd = false;

    public bool PauseState;

    public void AddGoldByAd(int gold,int type)
    {
        ProxyManager.playerDataProxy.AddGoldByAd(gold);
    }

    public void AdFinish(WAY_OF_WATCH way)
    {
        WayofWatch = way;
        PlayerData pData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        // Each source passes its own index to AddAdCount: Roulette 0, Shop 1, CottageShop 2,
        // Revive 3, FreeCoinWithNoMoney 4, RefreshMission 5, HeroTrail 6; invincible counts
        // nothing.
        switch (WayofWatch)
        {
            case WAY_OF_WATCH.Roulette:
                pData.AddAdCount(0);
                if (UIFreeCoin.IsInitialized())
                {
                    UIFreeCoin.GetSingleton().PlayForce();
                }
                break;
            case WAY_OF_WATCH.FreeCoinWithNoMoney:
                pData.AddAdCount(4);
                // The config value is split on ';' and its first two parts are parsed as bounds,
                // so "50;100" gives Random.Range(50, 100), an int from 50 to 99 because the int
                // overload excludes the maximum. A value without ';' or with non-numeric parts
                // throws here.
                string[] coinRange = ProxyManager.dataConfigProxy.GetDataConfigByID(DATA_CONFIG_DEFINES.ID.AD_FREE_COIN_RANGE).Split(';');
                AddGoldByAd(UnityEngine.Random.Range(int.Parse(coinRange[0]), int.Parse(coinRange[1])), 2);
                break;
            case WAY_OF_WATCH.RefreshMission:
                pData.AddAdCount(5);
                UIDailyMission.GetSingleton().RefreshMission();
                break;
            case WAY_OF_WATCH.Shop:
            case WAY_OF_WATCH.CottageShop:
                // The shared body tells the two shops apart only to pick counter 1 or 2; both then
                // raise WatchAdCount and grant a random item.
                if (way == WAY_OF_WATCH.Shop)
                {
                    pData.AddAdCount(1);
                }
                else if (way == WAY_OF_WATCH.CottageShop)
                {
                    pData.AddAdCount(2);
                }
                pData.WatchAdCount++;
                RandomItem();
                break;
            case WAY_OF_WATCH.HeroTrail:
                // The ITEM state grants a random item and any other state starts the hero trial;
                // both count under index 6.
                if (UIHeroTrailItem.TrailItemState == TRAIL_ITEM_STATE.ITEM)
                {
                    pData.AddAdCount(6);
                    RandomItem();
                }
                else
                {
                    pData.AddAdCount(6);
                    Debug.Log("TrailItemState:" + UIHeroTrailItem.TrailItemState);
                    ProxyManager.heroGameDataProxy.OnTrailHero();
                }
                break;
            case WAY_OF_WATCH.invincible:
                UIBattleEnterPop.GetSingleton().ButtonAd.gameObject.SetActive(false);
                UIBattleEnterPop.UseInviciable = true;
                FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_item_use");
                break;
            case WAY_OF_WATCH.Revive:
                pData.AddAdCount(3);
                break;
            default:
                break;
        }
    }

    public void RandomItem()
    {
        // The ad-finish and availability messages go out before the bag draws an item and the
        // count update after it, then the data is saved so the grant persists.
        MessageDispatcher.PostMessage(RSMessageType.ItemUpdateWithAdFinish);
        MessageDispatcher.PostMessage(RSMessageType.RefreshAdItemAvaliable);
        ProxyManager.bagDataProxy.GetRandomItem();
        MessageDispatcher.PostMessage(RSMessageType.UpdateItemCount);
        Utility.SaveData();
    }

    public void RecordWayofWatchAd()
    {
        // A source outside these eight cases sends no event.
        switch (WayofWatch)
        {
            case WAY_OF_WATCH.CottageShop:
                GameAnalyticsManager.GetSingleton().OnAd(new object[] { "SceneID", "ShotcutShop" });
                break;
            case WAY_OF_WATCH.Roulette:
                GameAnalyticsManager.GetSingleton().OnAd(new object[] { "SceneID", "Roulette" });
                break;
            case WAY_OF_WATCH.RefreshMission:
                GameAnalyticsManager.GetSingleton().OnAd(new object[] { "SceneID", "RefreshMission" });
                break;
            case WAY_OF_WATCH.FreeCoinWithNoMoney:
                GameAnalyticsManager.GetSingleton().OnAd(new object[] { "SceneID", "ShopFreeCoin" });
                break;
            case WAY_OF_WATCH.Shop:
                GameAnalyticsManager.GetSingleton().OnAd(new object[] { "SceneID", "Shop" });
                break;
            case WAY_OF_WATCH.Revive:
                GameAnalyticsManager.GetSingleton().OnAd(new object[] { "SceneID", "Revive" });
                break;
            case WAY_OF_WATCH.HeroTrail:
                GameAnalyticsManager.GetSingleton().OnAd(new object[] { "SceneID", "HeroTrail" });
                break;

            case WAY_OF_WATCH.invincible:
                GameAnalyticsManager.GetSingleton().OnAd(new object[] { "SceneID", "Invincible" });
                break;
        }
    }

    public bool IsAvailable(AD_TYPE adType,WAY_OF_WATCH way ,string ads = null)
    {
        // Only Android asks the ad SDK; every other platform, the editor included, reports the
        // static AdTest flag.
        if (Application.platform == RuntimePlatform.Android)
        {
            return YomobManager.GetSingleton().IsAvailable(adType, way, ads);
        }
        return AdTest;
    }

    public void Fetch(AD_TYPE adType, string tag = null)
    {
        // Fetch also runs in the Windows editor, unlike Show and IsAvailable.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            YomobManager.GetSingleton().Fetch(adType, tag);
        }
    }

    public void Show(AD_TYPE adType, WAY_OF_WATCH way, string tag = null)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            YomobManager.GetSingleton().Show(adType, way);
        }
    }

    public void Pause()
    {
        FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
        FMODAudioPlayer.SharedInstance().PauseAllAudioEffect();

        FMODUnity.RuntimeManager.LowlevelSystem.mixerSuspend();
        Debug.Log("SD:SHOW");
        PauseState = true;
    }

    public void Resume()
    {
        // Without an earlier Pause there is nothing to restore, so the mixer is left alone.
        if (!PauseState)
        {
            return;
        }
        FMODUnity.RuntimeManager.LowlevelSystem.mixerResume();
        // While the time scale is zero, music and effects stay paused and only the mixer resumes.
        if (Time.timeScale != 0)
        {
            FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
            FMODAudioPlayer.SharedInstance().ResumeAllAudioEffect();
        }
        PauseState = false;
        Debug.Log("SD:HIDE");
    }

}
