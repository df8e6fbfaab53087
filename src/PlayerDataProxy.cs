/*
 * Keeps the player's gold, money, energy and VIP state, plus many flags, mostly reading and
 * writing the saved PlayerData and the Player held in mPlayer. Gold and money move through
 * GoldChange and MoneyChange, where a positive cost spends and a negative cost grants. The AddGold
 * methods grant by passing the negated amount, then save, show feedback and report analytics.
 * Energy changes go through PowerChange, which clamps to the VIP or default cap and starts or
 * stops the recovery callback on TimeManager. On Android and in the Windows editor, VIP answers
 * come from VIPType; elsewhere they come from SubscriptionManager. Some settings live in
 * PlayerPrefs instead, through ReadPlayerPrefs and the Save methods.
 */
using System;
using System.Collections.Generic;
using Logic;
using UnityEngine;

public class DiscountItem
{
    public int ItemId;

    public int Discount;
}

public class PlayerDataProxy
{
    public Player mPlayer;
    public float MusicVolume = 1.0f;
    public float SoundEffectVolume = 1.0f;
    public int PopupSpAd;
    public int PlayerSuccessCountForRateUs;
    public bool GuideChooseItemComplete;
    public int UnlockNewMusic;
    /// <summary>
    /// Five flags stored under the PlayerPrefs keys UnlockMusicCottageText0 to
    /// UnlockMusicCottageText4, with chapter n in slot n minus 1.
    /// </summary>
    public int[] ShowMusicCottageUnlockText = new int[5];
    /// <summary>
    /// Per-item discount percentages. 100 means full price, which is also what an item missing from
    /// the list gets.
    /// </summary>
    public List<DiscountItem> DiscountItemList = new List<DiscountItem>();

    public bool GuideItemComplete;
    public bool GuideItemOnce;
    public ENTER_TYPE EnterType;
    public long ShopDiscountRemainingTime;
    public long SpecialCottageRemainingTime;
    public int SpecialCottageId;
    public string SpecialCottageSpriteName;
    public int VIPType;//0未激活   1:黄金VIP 2：钻石VIP
    public long VIPRemainingTime;
    public bool VipActiviteSuccess = false;
    public int AddCoinsByRedeemCode;
    public int ReviveCount = 0;

    public bool ActiviteTripVIP = false;

    [HideInInspector]
    public float powerRevealTimer;

    [HideInInspector]
    public float loginRewardTimer;


    /// <summary>
    /// Reads the saved player data at once, so PlayerDataPrefs must be loaded before this proxy is
    /// built.
    /// </summary>
    public PlayerDataProxy()
    {
        Init();
    }

    public void CheckVIPExpired()
    {
    }

    /// <summary>
    /// Only VIPType 2 qualifies. The saved flag is set before the panel opens, so later calls do
    /// nothing until ActiviteVIPSubscription clears the flag.
    /// </summary>
    public void CheckVIPDailyReward()
    {
        if (VIPType == 2
            && !PlayerDataPrefs.GetSingleton().GetPlayerData().VipDailyReward)
        {
            PlayerDataPrefs.GetSingleton().GetPlayerData().VipDailyReward = true;
            UIPanelManager.Instance.OpenUI("UIVIPReward");
        }
    }
    
    /// <summary>
    /// On Android and in the Windows editor, the bonus follows VIPType even when VIP isn't active;
    /// elsewhere a single configured value is used.
    /// </summary>
    public int GetVIPGoldAdded()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            return GetGoldAddedByAndroid();
        }

        return ProxyManager.dataConfigDataProxy.VIPGoldAdded;
    }
    
    /// <summary>
    /// 获得折扣
    /// android
    /// </summary>
    /// <returns></returns>
    public int GetVipDiscount()
    {
        // 100 means no discount when VIP is inactive; otherwise the rate comes from the platform
        // rules below.
        if (!IsActivateVIP())
        {
            return 100;
        }

        return GetVipDiscountByPlatform();
    }
    
    private int GetVipDiscountByPlatform()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            return GetDiscountByAndroid();
        }
        return ProxyManager.dataConfigDataProxy.VIPDiscount;
    }
    
    public int GetDiscountByAndroid()
    {
        // Type 3 takes the golden rates just as type 1 does; every other value falls to the
        // diamond rates.
        if (VIPType == 1 || VIPType == 3)//Gold
        {
            return ProxyManager.VipSubscriptionDataProxy.GoldenVIPDiscount;
        }
        return ProxyManager.VipSubscriptionDataProxy.DiamondVIPDiscount;
    }

    public int GetGoldAddedByAndroid()
    {
        if (VIPType == 1 || VIPType == 3)//Gold
        {
            return ProxyManager.VipSubscriptionDataProxy.GoldenVIPGoldAdded;
        }
        return ProxyManager.VipSubscriptionDataProxy.DiamondVIPGoldAdded;
    }
    
    public void RequestCheckVIPMsg(bool show = false)
    {
        ((RequestVIPInfoMsg)HttpNetManager.Instance.GetHttpMessage<RequestVIPInfoMsg>(PBMessage.MsgType.RequestVIPInfo)).Send();
    }

    public void TrailVIP()
    {
        ActiviteTripVIP = true;
    }

    /// <summary>
    /// Order matters here. The daily reward flag is cleared before CheckVIPDailyReward runs, so
    /// activating type 2 opens the reward panel straight away. Energy is refilled to the VIP cap
    /// before the save at the end, and VIPType is written both to the proxy and to the saved data.
    /// </summary>
    public void ActiviteVIPSubscription(int type)
    {
        ActiviteTripVIP = false;
        ProxyManager.playerDataProxy.VIPType = type;
        PlayerDataPrefs.GetSingleton().GetPlayerData().VIPType = type;
        ProxyManager.playerDataProxy.FullVIPower();
        PlayerDataPrefs.GetSingleton().GetPlayerData().VipDailyReward = false;
        ProxyManager.playerDataProxy.CheckVIPDailyReward();
        Utility.SaveData();
    }
    
    public int GetDiscountByItemId(int itemid)
    {
        // i holds the count while k walks the list. The first entry with the item id wins, and an
        // unlisted item gets 100.
        for (int i = DiscountItemList.Count, k = 0; k < i; k++)
        {
            DiscountItem data = DiscountItemList[k];
            if (data.ItemId == itemid)
            {
                return data.Discount;
            }
        }

        return 100;
    }

    /// <summary>
    /// final discount
    /// </summary>
    /// <param name="itemid"></param>
    /// <returns></returns>
    public int GetFinalDiscountByItemId(int itemid)
    {
        int discount = GetDiscountByItemId(itemid);
        int vipdiscount = ProxyManager.playerDataProxy.GetVipDiscount();

        return discount * vipdiscount / 100;
    }

    public void Init()
    {
        // mPlayer must be set before CheckStartPower reads its energy. The login check runs first
        // and may reset the saved time-limited data.
        mPlayer = PlayerDataPrefs.GetSingleton().GetPlayerData().MainPlayer;

        CheckStartLoginReward();
        VIPType = PlayerDataPrefs.GetSingleton().GetPlayerData().VIPType;
        CheckStartPower();
    }

	public void RequestShopDiscount()
	{
		
	}

	public void SetEnterType(ENTER_TYPE type)
	{
		EnterType = type;
	}

    /// <summary>
    /// Any enter type not listed maps to INFINITE.
    /// </summary>
    public BACK_TYPE GetBackTypeWithSpecialCottage()
    {
        switch (ProxyManager.playerDataProxy.EnterType)
        {
            case ENTER_TYPE.INFINITE:
                return BACK_TYPE.INFINITE;
            case ENTER_TYPE.EVENT_LATEST_ACTIVITY:
                return BACK_TYPE.EVENT_ACTIVITY;
            case ENTER_TYPE.EVENT_TV_ACITIVITIES:
                return BACK_TYPE.EVENT_TV_ACTIVITIES;
            default:
                return BACK_TYPE.INFINITE;
        }
    }

	//* Player
	#region

	public bool HasEnoughGold(int cost, bool pop)
    {
        bool bEnough = mPlayer.gold >= cost;
        if (!bEnough && pop)
        {
            UIShop.OpenTableItemId = 2;
            UIPanelManager.Instance.OpenUI("UIShop");
        }
        return bEnough;
    }

    /// <summary>
    /// The order id made here goes only to analytics, and price and propId are only logged. The
    /// store call receives just the lowercased identifier.
    /// </summary>
    public void Purchase(string productidentifier, float price, string propId = "", string huawei_id = "", string extraData = "")
    {
        DebugInfoWindow.GetInstance().DebugString = productidentifier + ",price:" + price + ",propId:" + propId;
        Debug.Log("product_identifier:" + productidentifier);
        PELTATIAAnalyticsManager.GetSingleton().OnPostPlayerOrderStart(PaymentManager.GetSingleton().CreateUniqueOrderId());

        IAPManager.Instance.BuyConsumable(productidentifier.ToLower());
    }

    /// <summary>
    /// Since gold -= cost, a positive cost spends and a negative cost grants. With 20 gold, a cost
    /// of 30 returns false and changes nothing, while a cost of -50 adds 50 and reports a gain with
    /// the reason. A cost of 0 passes and reports nothing to analytics, but still posts
    /// GoldOrMoneyChange. Nothing is saved here.
    /// </summary>
    public bool GoldChange(int cost, string reason = "")
    {
        if (!HasEnoughGold(cost, false))
        {
            return false;
        }

        mPlayer.gold -= cost;

        if (cost > 0)
        {
            GameAnalyticsManager.GetSingleton().OnGoldConsume("Amount", Math.Abs(cost));
        }
        else if (cost < 0)
        {
            GameAnalyticsManager.GetSingleton().OnGoldGet("Amount", Math.Abs(cost), reason);
        }

        MessageDispatcher.PostMessage(RSMessageType.GoldOrMoneyChange);
        return true;
    }
    
    /// <summary>
    /// Grants gold by passing the negated amount to GoldChange and ignores its result. The save
    /// comes after the gold change, and the analytics call reads the balance after the grant.
    /// </summary>
    public void AddGoldByRedeemCode(int gold, string audioName = "event:/SFX/GoldDrop")
    {
        ProxyManager.playerDataProxy.GoldChange(-(gold), "Ad");
        UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", gold);

        Utility.SaveData();

        FMODAudioPlayer.SharedInstance().PlaySoundEffect(audioName,
                false, false, false, 120);

        GameAnalyticsManager.GetSingleton().PELTATIAOnGoldGet("4",
            (gold).ToString(),
            "0",
            "" + ProxyManager.playerDataProxy.mPlayer.gold);
    }

    /// <summary>
    /// Same grant path as AddGoldByRedeemCode, with a different analytics code, an optional confirm
    /// popup and an extra rate-us event.
    /// </summary>
    public void AddGoldReard(int gold, string audioName = "event:/SFX/GoldDrop", bool popView = true)
    {
        ProxyManager.playerDataProxy.GoldChange(-(gold), "Ad");
        if (popView)
        {
            UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", gold);
        }

        Utility.SaveData();

        FMODAudioPlayer.SharedInstance().PlaySoundEffect(audioName,
                false, false, false, 120);

        GameAnalyticsManager.GetSingleton().PELTATIAOnGoldGet("3",
            (gold).ToString(),
            "0",
            "" + ProxyManager.playerDataProxy.mPlayer.gold);

        GameAnalyticsManager.GetSingleton().OnRateUs("ANDROID", 1);
    }

    public void AddGoldMission(int gold)
    {
        // Grants with the reason DailyTask and always shows the confirm popup.
        ProxyManager.playerDataProxy.GoldChange(-(gold), "DailyTask");
        UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", gold);

        Utility.SaveData();

        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/GoldDrop",
                false, false, false, 120);

        GameAnalyticsManager.GetSingleton().PELTATIAOnGoldGet("3",
            (gold).ToString(),
            "0",
            "" + ProxyManager.playerDataProxy.mPlayer.gold);
    }

    /// <summary>
    /// Grants like the others but plays no gold sound.
    /// </summary>
    public void AddGoldByCurrency(int gold)
    {
        ProxyManager.playerDataProxy.GoldChange(-(gold), "Ad");
        UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", gold);

        Utility.SaveData();

        GameAnalyticsManager.GetSingleton().PELTATIAOnGoldGet("2",
            (gold).ToString(),
            "0",
            "" + ProxyManager.playerDataProxy.mPlayer.gold);
    }

    public void AddGoldByAd(int gold)
    {
        ProxyManager.playerDataProxy.GoldChange(-(gold), "Ad");
        UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", gold);

        PlayerData playerdata = PlayerDataPrefs.GetSingleton().GetPlayerData();
        // The ad count is raised before SaveData so it is stored together with the new gold.
        // UpdateAdDailyReward then tells listeners to refresh.
        playerdata.WatchAdCount++;

        Utility.SaveData();

        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/GoldDrop",
                false, false, false, 120);

        MessageDispatcher.PostMessage(RSMessageType.UpdateAdDailyReward);

        GameAnalyticsManager.GetSingleton().PELTATIAOnGoldGet("3",
            (gold).ToString(),
            "0",
            "" + ProxyManager.playerDataProxy.mPlayer.gold);
    }

    /// <summary>
    /// The check runs first with the popup flag, then GoldChange or MoneyChange checks again
    /// silently before deducting. Only a gold shortfall plays the no-coin sound. A price type other
    /// than Gold or Money charges nothing and returns true.
    /// </summary>
    public bool ProcessCost(PriceType pricetype,int cost, bool popup = true)
    {
        switch(pricetype)
        {
            case PriceType.Gold:
                if (HasEnoughGold(cost, popup))
                {
                    GoldChange(cost);
                }
                else
                {
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_NO_COIN",
                     false, false, false, 120);
                    return false;
                }
                break;
            case PriceType.Money:
                if (HasEnoughMoney(cost, popup))
                {
                    MoneyChange(cost);
                }
                else
                {
                    return false;
                }
                break;
        }

        return true;
    }

    /// for playerprefs
    public void ReadPlayerPrefs()
    {
        // Missing keys fall back to full volume for both volumes and to 0 for the music and
        // cottage flags.
        MusicVolume = PlayerPrefs.GetFloat("music_volume", 1.0f);
        SoundEffectVolume = PlayerPrefs.GetFloat("soundeffect_volume", 1.0f);
        UnlockNewMusic = PlayerPrefs.GetInt("UnlockNewMusic", 0);
        PlayerSuccessCountForRateUs = PlayerPrefs.GetInt("PlayerSuccessRateUs", 1);// default is 1   
        for (int i = 0; i < ShowMusicCottageUnlockText.Length; i++)
        {
            ShowMusicCottageUnlockText[i] = PlayerPrefs.GetInt("UnlockMusicCottageText" + i, 0);
            
        }
    }

    public void SaveUnlockNewMusic()
    {
        PlayerPrefs.SetInt("UnlockNewMusic", UnlockNewMusic);
    }

    public void SavePlayerSuccessCountForRateUs()
    {
        // Increments before writing, so a stored 1 becomes 2.
        PlayerSuccessCountForRateUs++;
        PlayerPrefs.SetInt("PlayerSuccessRateUs", PlayerSuccessCountForRateUs);
    }

    /// <summary>
    /// chapter counts from 1, so chapter 3 sets slot 2 and writes it under UnlockMusicCottageText2.
    /// </summary>
    public void SaveShowUnlockMusicCottageText(int chapter)
    {
        if ((chapter - 1) < ShowMusicCottageUnlockText.Length)
        {
            ShowMusicCottageUnlockText[(chapter - 1)] = 1;
        }     
        
        PlayerPrefs.SetInt("UnlockMusicCottageText" + (chapter - 1).ToString(),
               ShowMusicCottageUnlockText[(chapter - 1)]);
    }

    // User behaviour
    public void ReadGuideData()
    {
    }

    public void WriteGuideData()
    {
    }
    #endregion

    //vip
    public bool IsActivateVIP()
    {
        // On Android and in the Windows editor, any non-zero VIPType counts as VIP; elsewhere
        // SubscriptionManager decides.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            return VIPType != 0;
        }
        return SubscriptionManager.GetSingleton().IsHasVIPPermission();
    }

    public bool IsDiamondVIP()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            return VIPType == 2;
        }
        // Off Android and the editor, this gives the same answer as IsActivateVIP, because both
        // ask the same subscription check.
        return SubscriptionManager.GetSingleton().IsHasVIPPermission();
    }

    /// <summary>
    /// Full means at or above the cap for the current VIP state: the configured PowerLimit with
    /// VIP, DEFAULT_POWER_COUNTS without.
    /// </summary>
    public bool PowerFull()
    {
        if (IsActivateVIP())
        {
            return ProxyManager.playerDataProxy.mPlayer.power >= ProxyManager.dataConfigDataProxy.PowerLimit;
        }
        else
        {
            return ProxyManager.playerDataProxy.mPlayer.power >= GameDefine.DEFAULT_POWER_COUNTS;
        }
    }

    //money
    public bool HasEnoughMoney(int cost, bool pop)
    {
        // Unlike HasEnoughGold, a shortfall with pop set shows a confirm popup instead of opening
        // the shop.
        bool bEnough = mPlayer.money >= cost;
        if (!bEnough && pop)
        {
            UIUtility.PopupConfirm("NO ENOUGH MONEY", null);
        }
        return bEnough;
    }

    /// <summary>
    /// Uses the same sign rule as GoldChange: a positive cost spends and a negative one grants. A
    /// cost of 0 passes with no analytics.
    /// </summary>
    public bool MoneyChange(int cost)
    {
        if (!HasEnoughMoney(cost, false))
        {
            return false;
        }

        mPlayer.money -= cost;

        if (cost > 0)
        {
            GameAnalyticsManager.GetSingleton().OnMoneyConsume("Amount", cost);
        }
        else if (cost < 0)
        {
            GameAnalyticsManager.GetSingleton().OnMoneyGet("Amount", Math.Abs(cost));
        }

        MessageDispatcher.PostMessage(RSMessageType.GoldOrMoneyChange);
        return true;
    }

	//power
	public bool HasEnoughPower(int cost)
    {
        return (mPlayer.power >= cost);
    }

    public int GetHeroPower()
    {
        return mPlayer.power;
    }

    /// <summary>
    /// Sets energy to the VIP cap whatever it was before, clears and saves the consume time, and
    /// posts placeholder text for both timers.
    /// </summary>
    public void FullVIPower()
    {
        PlayerData playerdata = PlayerDataPrefs.GetSingleton().GetPlayerData();
        mPlayer.power = ProxyManager.dataConfigDataProxy.PowerLimit;
        playerdata.ConsumeEnergyTime = 0;
        playerdata.SaveEnergyData();

        MessageDispatcher.PostMessageWithParam(RSMessageType.UpdateRecoverTime, "--:--:--");
        MessageDispatcher.PostMessageWithParam(RSMessageType.UpdateEnergy, "--:--:--");
        MessageDispatcher.PostMessage(RSMessageType.PowerChange);
    }

    /// <summary>
    /// Same as FullVIPower, but with the default cap and without the timer messages.
    /// </summary>
    public void ResetPower()
    {
        PlayerData playerdata = PlayerDataPrefs.GetSingleton().GetPlayerData();
        mPlayer.power = GameDefine.DEFAULT_POWER_COUNTS;
        playerdata.ConsumeEnergyTime = 0;
        playerdata.SaveEnergyData();
        MessageDispatcher.PostMessage(RSMessageType.PowerChange);
    }

    /// <summary>
    /// A positive cost spends energy and a negative one restores it. The result is clamped to the
    /// VIP or default cap before the recovery logic runs. The method returns false with no change
    /// when energy is short.
    /// </summary>
    public bool PowerChange(int cost, bool buy = false)
    {
        if (!HasEnoughPower(cost))
        {
            return false;
        }

        mPlayer.power -= cost;

        PlayerData playerdata = PlayerDataPrefs.GetSingleton().GetPlayerData();

        if (IsActivateVIP())
        {
            if (mPlayer.power >= ProxyManager.dataConfigDataProxy.PowerLimit)//修仙者体力
            {
                mPlayer.power = ProxyManager.dataConfigDataProxy.PowerLimit;
            }
        }
        else
        {
            if (mPlayer.power >= GameDefine.DEFAULT_POWER_COUNTS)//普通玩家体力
            {
                mPlayer.power = GameDefine.DEFAULT_POWER_COUNTS;
            }
        }

        // At or above the saved data's limit, recovery stops: the consume time is cleared and both
        // timers show the placeholder.
        if (mPlayer.power >= PlayerDataPrefs.GetSingleton().GetPlayerData().GetPowerLimit())
        {
            playerdata.ConsumeEnergyTime = 0;
            MessageDispatcher.PostMessageWithParam(RSMessageType.UpdateRecoverTime, "--:--:--");
            MessageDispatcher.PostMessageWithParam(RSMessageType.UpdateEnergy, "--:--:--");
        }

        if ((mPlayer.power < PlayerDataPrefs.GetSingleton().GetPlayerData().GetPowerLimit()))
        {
            TimeManager.GetSingleton().AddUpdateExec(UpdatePowerReveal);
            // The recovery clock restarts now when energy was restored, or when a spend has just
            // dropped energy to one below the limit. With a limit of 5, spending 1 from 5 stamps
            // the time, while spending 1 from 4 keeps the earlier stamp. Passing buy as true never
            // restamps.
            if (cost < 0 || mPlayer.power == (PlayerDataPrefs.GetSingleton().GetPlayerData().GetPowerLimit() - 1))
            {
                if (!buy)
                {
                    playerdata.ConsumeEnergyTime = Utility.GetCurrentLocalSecTime();
                }
            }
        }
        else
        {
            // The method group builds a delegate equal to the one that was added, so this removal
            // matches the registered callback.
            TimeManager.GetSingleton().RemoveUpdateExec(UpdatePowerReveal);
        }

        playerdata.SaveEnergyData();

        MessageDispatcher.PostMessage(RSMessageType.PowerChange);

        if (ProxyManager.playerDataProxy != null)//when init Error
        {
            if (ProxyManager.playerDataProxy.PowerFull()//when Consumption Power
            && UIPanelManager.Instance.IsUIOpened("UIEnergy_potionPOP"))
            {
                UIEnergyPop.GetSingleton().CloseEnergyUIAutomaticly();
            }
        }

        return true;
    }

    public void GetReward(string rewardData)
    {
        // rewardData holds itemId,count pairs split by colons, and empty segments are skipped. For
        // example, "1001,5:2002,1:" adds 5 of item 1001 and 1 of item 2002. A non-empty segment
        // without a comma or with non-numeric parts makes Substring or int.Parse throw, after the
        // earlier pairs have already been added.
        string[] reward = rewardData.Split(':');
        for (int i = 0; i < reward.Length; i++)
        {
            if (string.IsNullOrEmpty(reward[i]))
            {
                continue;
            }

            int splitIndex = reward[i].IndexOf(",");
            int itemId = int.Parse(reward[i].Substring(0, splitIndex));
            int count = int.Parse(reward[i].Substring(splitIndex + 1));

            ProxyManager.bagDataProxy.AddItem(itemId, count);
        }
    }

    /// <summary>
    /// Runs each update while it is registered and hands energy recovery over to TimeManager.
    /// </summary>
    void UpdatePowerReveal()
    {
        TimeManager.GetSingleton().ResumeRecoverEnergyTime();
    }

    void CheckStartPower()
    {
        // Energy left below the limit goes on recovering from the saved clock.
        if (mPlayer.power < PlayerDataPrefs.GetSingleton().GetPlayerData().GetPowerLimit())
        {
            TimeManager.GetSingleton().AddUpdateExec(UpdatePowerReveal);
        }
    }

    public void GetReward(int index)
    {
        // Marks a login slot as 2; index must lie within loginReward, or the list indexer throws.
        PlayerDataPrefs.GetSingleton().GetPlayerData().loginReward[index] = 2;
    }

    // daily login reward
    public bool CheckStartLoginReward()
    {
        PlayerData playerdata = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (playerdata.Year == 0)
        {
            playerdata.InitTimeLimitData();
            playerdata.SaveDate();

            return true;
        }

        int year, month, day;
        Utility.GetCurrentDate(out year, out month, out day);

        bool bChange = false;

        if (year > playerdata.Year)
        {
            bChange = true;
        }
        else if (year == playerdata.Year)
        {
            if (month > playerdata.Month)
            {
                bChange = true;
            }
            else if (month == playerdata.Month)
            {
                if (day > playerdata.Day)
                {
                    bChange = true;
                }
            }
        }

        if (bChange)
        {
            playerdata.InitTimeLimitData();
            playerdata.SaveDate();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns 0 entries into 1 for slots 0 through day and leaves other values alone. With day 2,
    /// [2, 0, 0, 0] becomes [2, 1, 1, 0].
    /// </summary>
    void SetReward(int day)
    {
        List<int> loginData = PlayerDataPrefs.GetSingleton().GetPlayerData().loginReward;

        for (int i = 0; i < loginData.Count; i++)
        {
            if (i <= day)
            {
                if (loginData[i] == 0)
                {
                    loginData[i] = 1;
                }
            }
            else
            {
                break;
            }
        }
    }


    #region Negative audience

    //新人礼包
    public bool IsGotNewcommerGiftBag()
    {
        return PlayerDataPrefs.GetSingleton().GetPlayerData().IsGotNewcommerGiftBag;
    }
    /// <summary>
    /// These flag setters change the saved data without saving it; FacebookGiftBagGot does save,
    /// but only when the id is new.
    /// </summary>
    public void GotNewcommerGiftBag()
    {
        PlayerDataPrefs.GetSingleton().GetPlayerData().IsGotNewcommerGiftBag = true;
    }
    //看广告
    public void LookedAd()
    {
        PlayerDataPrefs.GetSingleton().GetPlayerData().IsLookedAd = true;
    }

    //分享Facebook
    public bool IsFacebookShare()
    {
        return PlayerDataPrefs.GetSingleton().GetPlayerData().IsFacebookShare;
    }
    public void FacebookShare()
    {
        PlayerDataPrefs.GetSingleton().GetPlayerData().IsFacebookShare = true;
    }
    public bool IsGotFacebookShareReward()
    {
        return PlayerDataPrefs.GetSingleton().GetPlayerData().IsGotFacebookShareReward;
    }
    public void GotFacebookShareReward()
    {
        PlayerDataPrefs.GetSingleton().GetPlayerData().IsGotFacebookShareReward = true;
    }
    public bool IsFacebookGiftBagGot(int _taskId)
    {
        return PlayerDataPrefs.GetSingleton().GetPlayerData().TheFacebookOfGotGiftBag.Contains(_taskId);
    }
    public void FacebookGiftBagGot(int _taskId)
    {
        if (!PlayerDataPrefs.GetSingleton().GetPlayerData().TheFacebookOfGotGiftBag.Contains(_taskId))
        {
            PlayerDataPrefs.GetSingleton().GetPlayerData().TheFacebookOfGotGiftBag.Add(_taskId);
            Utility.SaveData();
        }  
    }
    //Facebook绑定
    public bool IsBindedFB()
    {
        return PlayerDataPrefs.GetSingleton().GetPlayerData().IsBindedFB;
    }

    /// <summary>
    /// Cottage ids are chapter * 1000 + slot. The left side counts played cottages below chapter *
    /// 1000, the right side those above (chapter + 1) * 1000. Tips show when that side has more
    /// unlocked cottages than played ones. For chapter 3 on the left with played ids 1001, 2005 and
    /// 3002, the bound is 3000 and 2 ids count; with 3 cottages unlocked in chapters 1 and 2, the
    /// tips show.
    /// </summary>
    public bool IsShowTips(int _chapterId, bool _isLeft, DIFFICULTY_MODE _mode)
    {
        int cottageIdBound;
        List<int> playedCottages = new List<int>();
        int playedCottageCount = 0;

        if (_mode == DIFFICULTY_MODE.NORMAL)
        {
            playedCottages = PlayerDataPrefs.GetSingleton().GetPlayerData().PlayedStageEasy;
        }
        else
        {
            playedCottages = PlayerDataPrefs.GetSingleton().GetPlayerData().PlayedStageHard;
        }

        if (_isLeft)
        {
            cottageIdBound = _chapterId * 1000;
            for (int i = 0; i < playedCottages.Count; i++)
            {
                if (playedCottages[i] < cottageIdBound)
                {
                    playedCottageCount++;
                }
            }
        }
        else
        {
            cottageIdBound = (_chapterId + 1) * 1000;
            for (int i = 0; i < playedCottages.Count; i++)
            {
                if (playedCottages[i] > cottageIdBound)
                {
                    playedCottageCount++;
                }
            }
        }


        return GetUnlockCottageCount(_chapterId, _isLeft, _mode) > playedCottageCount;
    }

    /// <summary>
    /// Checks slots 1 to MAX_CHAPTER_COTTAGE in the chapters before _chapterId on the left, or
    /// after it up to MAX_CHAPTER on the right, asking the cottage proxy one id at a time.
    /// _chapterId itself is never counted.
    /// </summary>
    private int GetUnlockCottageCount(int _chapterId, bool _isLeft, DIFFICULTY_MODE _mode = DIFFICULTY_MODE.NORMAL)
    {
        int unlockedCount = 0;
        if (_isLeft)
        {
            for (int i = 1; i < _chapterId; i++)
            {
                for (int j = 1; j <= GameDefine.MAX_CHAPTER_COTTAGE; j++)
                {
                    int cottageId = i * 1000 + j;
                    if (ProxyManager.cottageGameDataProxy.HasCottageUnlock(_mode, cottageId))
                    {
                        unlockedCount++;
                    }
                }
            }
        }
        else
        {
            for (int i = (1 + _chapterId); i <= GameDefine.MAX_CHAPTER; i++)
            {
                for (int j = 1; j <= GameDefine.MAX_CHAPTER_COTTAGE; j++)
                {
                    int cottageId = i * 1000 + j;
                    if (ProxyManager.cottageGameDataProxy.HasCottageUnlock(_mode, cottageId))
                    {
                        unlockedCount++;
                    }
                }
            }
        }
        return unlockedCount;
    }

    /// <summary>
    /// Adds the id once to the list for the mode, with any mode other than NORMAL using the hard
    /// list. Nothing is saved here.
    /// </summary>
    public void PlayedCottage(int _cottageId, DIFFICULTY_MODE _mode)
    {
        if (_mode == DIFFICULTY_MODE.NORMAL)
        {
            if (!PlayerDataPrefs.GetSingleton().GetPlayerData().PlayedStageEasy.Contains(_cottageId))
            {
                PlayerDataPrefs.GetSingleton().GetPlayerData().PlayedStageEasy.Add(_cottageId);
            }
        }
        else
        {
            if (!PlayerDataPrefs.GetSingleton().GetPlayerData().PlayedStageHard.Contains(_cottageId))
            {
                PlayerDataPrefs.GetSingleton().GetPlayerData().PlayedStageHard.Add(_cottageId);
            }
        }
    }


    //限时道具礼包
    public bool IsBuyedGiftBagInTheCottage(int _giftbagId, DIFFICULTY_MODE _mode)
    {
        // Any mode other than NORMAL checks the hard list.
        List<int> buyedGiftCotttage = new List<int>();
        if (_mode == DIFFICULTY_MODE.NORMAL)
        {
            buyedGiftCotttage = PlayerDataPrefs.GetSingleton().GetPlayerData().BuyedGiftbagCottagesEasy;
        }
        else
        {
            buyedGiftCotttage = PlayerDataPrefs.GetSingleton().GetPlayerData().BuyedGiftbagCottagesHard;
        }

        return buyedGiftCotttage.Contains(_giftbagId);
    }

    /// <summary>
    /// Adds the id once to the list for the mode, without saving.
    /// </summary>
    public void SaveBuyedGiftBagCottageId(int _giftbagId, DIFFICULTY_MODE _mode)
    {
        if (_mode == DIFFICULTY_MODE.NORMAL)
        {
            if (!PlayerDataPrefs.GetSingleton().GetPlayerData().BuyedGiftbagCottagesEasy.Contains(_giftbagId))
            {
                PlayerDataPrefs.GetSingleton().GetPlayerData().BuyedGiftbagCottagesEasy.Add(_giftbagId);
            }
        }
        else
        {
            if (!PlayerDataPrefs.GetSingleton().GetPlayerData().BuyedGiftbagCottagesHard.Contains(_giftbagId))
            {
                PlayerDataPrefs.GetSingleton().GetPlayerData().BuyedGiftbagCottagesHard.Add(_giftbagId);
            }
        }
    }
    #endregion
}
