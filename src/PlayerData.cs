using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Logic;
using UnityEngine;

/// <summary>
/// The save. Written whole by PlayerDataPrefs through a serializer factory; Binary and Soap keep
/// the lists as arrays (Soap can't write generic types), Xml writes them as they are.
/// </summary>
[Serializable]
public class PlayerData
{
    public const int LOGIN_REWARD_DAYS = 7;

    public Player MainPlayer = new Player();

    [NonSerialized] public List<HeroData> heroes = new List<HeroData>();
    [NonSerialized] public List<PetData> pets = new List<PetData>();
    /// <summary>
    /// Bag: item count by item template id.
    /// </summary>
    [NonSerialized] public List<int> items = new List<int>();

    // daily missions and achievements (filled by TaskGameDataProxy)
    [NonSerialized] public List<TaskData> tasks = new List<TaskData>();
    [NonSerialized] public List<TaskData> DailyTaskDataList = new List<TaskData>();
    [NonSerialized] public List<TaskData> achievements = new List<TaskData>();
    public int DailyMissionCount;

    // days
    public int Year;
    public int Month;
    public int Day;
    /// <summary>
    /// 1 in a session started on a new day; PlayerDataPrefs clears it on load.
    /// </summary>
    public int NewDay;

    // login reward: 0 not reached, 1 ready, 2 claimed
    [NonSerialized] public List<int> loginReward = new List<int>();
    public int DailyRewardCount;
    public long DailyRewardTime;
    public int WatchedDailyRewardAd;
    public bool DailyRewardFlag;
    public long ConsumeDailyRewardTime;

    /// <summary>
    /// Local seconds when the energy recovery clock started; 0 when it is not running.
    /// </summary>
    public long ConsumeEnergyTime;

    // ads
    public int NoAds;
    public int WatchAdCount;
    /// <summary>
    /// Today's rewarded ads by WAY_OF_WATCH index (Roulette..HeroTrail).
    /// </summary>
    [NonSerialized] public List<int> AdCounts = new List<int>();

    // VIP
    public int VIPType;
    public bool VipDailyReward;
    /// <summary>
    /// The store's receipts of the subscriptions bought, sent with the server's VIP check.
    /// </summary>
    [NonSerialized] public List<string> VIPReceipts = new List<string>();

    // trial hero
    public bool TrailHero;
    /// <summary>
    /// Utility.GetCurrentLocalTime() at which the trial ends.
    /// </summary>
    public long TrailHeroDuration;

    // guide
    public GUIDE_STEP GuideFlowStep;
    public int GuideNewGiftBagStep;
    public bool GuidePlayComplete;
    public bool GuideCottageOnce;
    public bool CompleteNewGameGuide;

    // cottages (CottageGameDataProxy): records and unlocked chapters by difficulty
    [NonSerialized] public List<CottageData> CottageDataEasy = new List<CottageData>();
    [NonSerialized] public List<CottageData> CottageDataHard = new List<CottageData>();
    [NonSerialized] public List<int> UnlockChapterEasy = new List<int>();
    [NonSerialized] public List<int> UnlockChapterHard = new List<int>();
    [NonSerialized] public List<int> PlayedStageEasy = new List<int>();
    [NonSerialized] public List<int> PlayedStageHard = new List<int>();
    [NonSerialized] public List<int> BuyedGiftbagCottagesEasy = new List<int>();
    [NonSerialized] public List<int> BuyedGiftbagCottagesHard = new List<int>();
    [NonSerialized] public List<LevelDieCount> LevelDieCounts = new List<LevelDieCount>();
    /// <summary>
    /// Unlocked boost slots of the level brief (0 and 1).
    /// </summary>
    [NonSerialized] public List<int> UnlockItemSlots = new List<int>();
    [NonSerialized] public List<int> Musics = new List<int>();

    // social
    public bool IsGotNewcommerGiftBag;
    public bool IsLookedAd;
    public bool IsFacebookShare;
    public bool IsGotFacebookShareReward;
    public bool IsBindedFB;
    [NonSerialized] public List<int> TheFacebookOfGotGiftBag = new List<int>();

    // lists as arrays for Binary and Soap, by field name
    private string[] mListNames;
    private Array[] mListValues;

    /// <summary>
    /// The save of a new player: hero 101 as the main hero, 5 energy.
    /// </summary>
    public static PlayerData CreateNew()
    {
        PlayerData data = new PlayerData();
        HeroData hero = new HeroData(101);
        hero.status = 1;
        data.heroes.Add(hero);
        return data;
    }

    #region days
    /// <summary>
    /// Start of a new day (and of the first run): opens the next login reward (a new round once
    /// all seven are claimed) and clears the day's ads, tasks and VIP reward.
    /// </summary>
    public void InitTimeLimitData()
    {
        Utility.GetCurrentDate(out Year, out Month, out Day);
        NewDay = 1;

        while (loginReward.Count < LOGIN_REWARD_DAYS)
        {
            loginReward.Add(0);
        }
        if (loginReward.TrueForAll(x => x == 2))
        {
            for (int i = 0; i < loginReward.Count; i++)
            {
                loginReward[i] = 0;
            }
        }
        int next = loginReward.IndexOf(0);
        if (next >= 0)
        {
            loginReward[next] = 1;
        }
        WatchedDailyRewardAd = 0;

        AdCounts.Clear();
        WatchAdCount = 0;
        VipDailyReward = false;
        PlayerPrefs.SetInt(GameDefine.PREFS_KEY_MISSION_REWARD, 0);

        DailyTaskDataList.Clear();
        if (ProxyManager.taskGameDataProxy != null)
        {
            ProxyManager.taskGameDataProxy.RefreshDailyMission();
        }
        else
        {
            // GameLoading deals the day's missions when the list is empty.
            tasks.Clear();
        }
    }

    public void SaveDate()
    {
        Utility.GetCurrentDate(out Year, out Month, out Day);
        Utility.SaveData();
    }

    public void SaveDailyRewardData()
    {
        Utility.SaveData();
    }
    #endregion

    #region energy
    public int GetPowerLimit()
    {
        bool vip = ProxyManager.playerDataProxy != null ? ProxyManager.playerDataProxy.IsActivateVIP() : VIPType != 0;
        return vip ? ProxyManager.dataConfigDataProxy.PowerLimit : GameDefine.DEFAULT_POWER_COUNTS;
    }

    public void SaveEnergyData()
    {
        Utility.SaveData();
    }

    /// <summary>
    /// Time left to the next energy point, "hh:mm:ss"; "--:--:--" when energy is full.
    /// </summary>
    public string RecoverEnergyTime
    {
        get
        {
            if (MainPlayer.power >= GetPowerLimit() || ConsumeEnergyTime == 0)
            {
                return GameDefine.ENERGY_FULL_TIME;
            }
            long left = ProxyManager.dataConfigDataProxy.PowerReveal - (Utility.GetCurrentLocalSecTime() - ConsumeEnergyTime);
            return ToClock(left);
        }
    }

    /// <summary>
    /// Time left until the daily reward can be watched again, "hh:mm:ss"; "--:--:--" while it is
    /// available.
    /// </summary>
    public string RecoveryDailyTime
    {
        get
        {
            if (DailyRewardFlag || ConsumeDailyRewardTime == 0)
            {
                return GameDefine.ENERGY_FULL_TIME;
            }
            long left = GameDefine.DAILY_REWARD_AD_TIME_LIMIT - (Utility.GetCurrentLocalSecTime() - ConsumeDailyRewardTime);
            return ToClock(left);
        }
    }

    private static string ToClock(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }
    #endregion

    #region bag
    public int GetItemCount(int id)
    {
        return (id >= 0 && id < items.Count) ? items[id] : 0;
    }

    /// <summary>
    /// A negative count takes items away; the count never goes below 0.
    /// </summary>
    public void AddItem(int id, int count)
    {
        while (items.Count <= id)
        {
            items.Add(0);
        }
        items[id] = Math.Max(0, items[id] + count);
    }

    public void AddItem(ITEM_TYPE type, int count)
    {
        AddItem((int)type, count);
    }
    #endregion

    public void AddMusic(int id)
    {
        if (!Musics.Contains(id))
        {
            Musics.Add(id);
        }
    }

    public bool IsUnlockItemSlot(int index)
    {
        return UnlockItemSlots.Contains(index);
    }

    public void UnlockItemSlot(int index)
    {
        if (!UnlockItemSlots.Contains(index))
        {
            UnlockItemSlots.Add(index);
        }
    }

    #region tasks
    public int GetCompletedDailyTaskCount()
    {
        return DailyTaskDataList.FindAll(x => x.IsFinished()).Count;
    }

    public void ResetCompletedDailyTask()
    {
        DailyTaskDataList.Clear();
    }
    #endregion

    #region ads
    public void AddAdCount(int index)
    {
        while (AdCounts.Count <= index)
        {
            AdCounts.Add(0);
        }
        AdCounts[index]++;
    }

    /// <summary>
    /// Today's limit of rewarded ads for a way; -1 when the way is not counted.
    /// </summary>
    private int GetAdLimit(WAY_OF_WATCH way)
    {
        switch (way)
        {
            case WAY_OF_WATCH.Roulette:
                return ProxyManager.dataConfigDataProxy.AdLimitWatchCountWithFreeCoin;
            case WAY_OF_WATCH.CottageShop:
            case WAY_OF_WATCH.FreeItem:
                return GameDefine.AD_LIMIT_SHOP_ITEM;
            case WAY_OF_WATCH.FreeCoinWithNoMoney:
                return GameDefine.AD_LIMIT_FREE_COIN_WITH_NO_MONEY;
            case WAY_OF_WATCH.RefreshMission:
                return GameDefine.AD_LIMIT_DAILY_REWARD;
            case WAY_OF_WATCH.Shop:
            case WAY_OF_WATCH.Revive:
            case WAY_OF_WATCH.HeroTrail:
                return GameDefine.AD_LIMIT_WATCH_COUNT;
            default:
                return -1;
        }
    }

    /// <summary>
    /// True when today's ads of this way are under their limit and an ad can be shown; when not
    /// and pop, a message says so.
    /// </summary>
    public bool IsAdAvaliable(WAY_OF_WATCH way, bool pop = true)
    {
        // FreeItem is the shop item's ads; Shop is the day's ads of shop items and gold together.
        int count = way == WAY_OF_WATCH.Shop ? WatchAdCount : GetAdCount(way == WAY_OF_WATCH.FreeItem ? (int)WAY_OF_WATCH.Shop : (int)way);
        int limit = GetAdLimit(way);
        bool avaliable = limit < 0 || count < limit;

        if (avaliable)
        {
            avaliable = AdNetworksManager.IsInitialized() && AdNetworksManager.GetSingleton().IsAvailable(AD_TYPE.Incentivized, way);
        }

        if (!avaliable && pop)
        {
            Utility.ShowPopMessage(TEXT_DEFINES.ID.describe_ad_unavailable);
        }
        return avaliable;
    }

    private int GetAdCount(int index)
    {
        return index < AdCounts.Count ? AdCounts[index] : 0;
    }

    /// <summary>
    /// Shows a rewarded ad for this way; the reward comes with the ad's close
    /// (AdNetworksManager.AdFinish).
    /// </summary>
    public bool ShowAdWithIncentivized(WAY_OF_WATCH way, bool pop)
    {
        if (!IsAdAvaliable(way, pop))
        {
            return false;
        }
        AdNetworksManager.GetSingleton().Show(AD_TYPE.Incentivized, way);
        return true;
    }
    #endregion

    /// <summary>
    /// Debug: clears today's ad counts.
    /// </summary>
    public void DebugCountNeed()
    {
        AdCounts.Clear();
        WatchAdCount = 0;
    }

    #region serialization
    private List<FieldInfo> GetListFields()
    {
        List<FieldInfo> fields = new List<FieldInfo>();
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
            {
                fields.Add(field);
            }
        }
        return fields;
    }

    [OnSerializing]
    private void ListsToArrays(StreamingContext context)
    {
        List<FieldInfo> fields = GetListFields();
        mListNames = new string[fields.Count];
        mListValues = new Array[fields.Count];
        for (int i = 0; i < fields.Count; i++)
        {
            IList list = (IList)fields[i].GetValue(this);
            Array values = Array.CreateInstance(fields[i].FieldType.GetGenericArguments()[0], list == null ? 0 : list.Count);
            if (list != null)
            {
                list.CopyTo(values, 0);
            }
            mListNames[i] = fields[i].Name;
            mListValues[i] = values;
        }
    }

    [OnSerialized]
    private void ClearArrays(StreamingContext context)
    {
        mListNames = null;
        mListValues = null;
    }

    /// <summary>
    /// Lists a save does not hold come back empty.
    /// </summary>
    [OnDeserialized]
    private void ArraysToLists(StreamingContext context)
    {
        foreach (FieldInfo field in GetListFields())
        {
            IList list = (IList)Activator.CreateInstance(field.FieldType);
            int index = mListNames == null ? -1 : Array.IndexOf(mListNames, field.Name);
            if (index >= 0)
            {
                foreach (object value in mListValues[index])
                {
                    list.Add(value);
                }
            }
            field.SetValue(this, list);
        }
        ClearArrays(context);
    }
    #endregion
}
