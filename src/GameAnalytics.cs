/*
 * Defines two serializable tallies and GameAnalyticsManager, a scene component that other code
 * reaches through GetSingleton once its Awake has run. Most methods attach a fixed event name to
 * their arguments and forward both to AnalyticsManager's singleton, which must exist before they
 * are called. OnCustomEvent instead reports a GameAnalytics design event directly. The payment,
 * mission and item methods use dedicated AnalyticsManager calls with typed values.
 */
using UnityEngine;
using GameAnalyticsSDK;

 
/// <summary>
/// Death count for one level at one difficulty; Unity's serializers read and write its public
/// fields.
/// </summary>
[System.Serializable]
public class LevelDieCount
{
	public int level;
	public int dieCount;
	public DIFFICULTY_MODE mode;
}
 
/// <summary>
/// Pairs a cottage id with a count, per difficulty mode.
/// </summary>
[System.Serializable]
public class CottageShowGiftbagCount
{
	public int cottageId;
	public int count;
	// 难度 0 默认 1 简单 2 困难
	public DIFFICULTY_MODE mode;
}

 
 
/// <summary>
/// Has to sit on an active object in a loaded scene, as only Awake registers it.
/// </summary>
public class GameAnalyticsManager : MonoBehaviour
{

	/// <summary>
	/// Event names as sent to AnalyticsManager.OnEvent; editing one renames the reported event.
	/// These three are private, and the rest are public so other code can read them.
	/// </summary>
	private const string EVENT_PLAY_GAME_TIMES = "NormalLevels";
	private const string EVENT_PLAY_GAME_INFINITED_TIMES = "InfiniteLevels";
    private const string EVENT_PLAY_GAME_THANKSGIVING_TIMES = "SpecialLevels";
    public const string EVENT_REVIVE = "Revive";
    //主题是: 无限模式的层数，玩家使用复活的总次数 - 用钻石兑换复活的次数 - 用VIDEO AD兑换复活的次数
    public const string EVENT_REVIVE_INFINITE = "InfiniteDetails";

    //主题是: 引导关卡的层数
    public const string EVENT_GUIDE_LEVEL = "GuideTutorial1";
    //主题是: 点击Kitty，Kitty说话的条数
    public const string EVENT_CLICK_KITTY = "Kitty";
    //主题是: 游戏设置开关的次数 - NOTIFICATION次数 - MUSIC次数 - SFX次数
    public const string EVENT_SETTINGS = "Settings";
    //主题是: 玩家点击成就界面，打开面板的次数
    public const string EVENT_ACHIEVEMENT = "Achievement";
    //主题是：点击商城界面的商品的id，钻石总花费，当前钻石
    public const string EVENT_SHOP = "Shop";
    //主题是: 玩家打开HERO ALTAR的次数 - 该次数玩家选择升级钻石花费 - 当前钻石
    public const string EVENT_HERO_ALTAR = "Hero";
    //主题是: 选择省电模式 - 主题对应的"Set_Level"的值1 - 主题对应的Set_Level的值2
    public const string EVENT_POWER = "Power";
    //主题是: 调用金币消耗的事件名称(GoldConsume) - 金币标签(HERO_ATLAR, SPIN_LUCKY, ROLLING_BALL, CONTINUE, PURCHASE ) - 数额, 当前拥有的金币
    public const string EVENT_GOLD_SONSUME = "GoldConsume";
    //主题是: 调用金币获得的事件名称(GoldGet) - 金币标签(MISSION, SPIN_LUCKY, WORLD_MAP, AD, HERO_ALTAR, INIT) - 数额, 当前拥有的金币
    public const string EVENT_GOLD_GET = "GoldGet";
    //主题是: 游戏开始前,开始引导新玩家指引
    public const string EVENT_GUIDE_NEW = "GuideTutorial__";
    //主题是: 消耗钻石的总和
    public const string EVENT_MONEY_SONSUME = "DiamondConsume";
    //主题是: 获取钻石的总和
    public const string EVENT_MONEY_GET = "DiamondGet";
    //主题是: 跟小屋相关
    public const string EVENT_COTTAGE = "Level{0}Details";
    //主题是: 道具购买
    public const string EVENT_BONUS_PURCHASE = "ItemPurchase";
    //主题是: 天赋加成
    public const string EVENT_TALENT = "Talent";
    //主题是: 道具掉率
    public const string EVENT_BONUS_DROP_PROBABILITY = "ItemDrop";

    public const string EVENT_UNLOCK_ITEM_SLOT = "ItemSlotUnlock";
    public const string EVENT_AD = "VideoAd";

    public const string EVENT_RANDOM_ITEM = "RandomItem";

    public const string EVENT_MUSIC_LIB = "MusicBank";

    public const string EVENT_RESTORE = "Restore";

    public const string EVENT_CURRENCY = "MoneyDetails";
    public const string EVENT_RATE_US = "RateUs";
    public const string EVENT_HERO_AD = "Ads";
    public const string EVENT_THANKSGIVING = "ThanksgivingDetails";

    private static GameAnalyticsManager _instance;
	/// <summary>
	/// Nothing resets the field on destroy, so this returns the last component whose Awake ran, or
	/// null before any.
	/// </summary>
	public static GameAnalyticsManager GetSingleton()
	{
		return _instance;
	}

	public static bool IsInitialized()
	{
		return _instance != null;
	}

	/// <summary>
	/// A second copy waking later replaces the first as the instance.
	/// </summary>
	void Awake()
	{
		_instance = this;
	}

    public void HDCSetUserInfo(string serverId, string roleId, string channeluserId, string gameuserId, string roleName)
    {
    }

    /// <summary>
    /// With no arguments an empty array goes through alongside the name.
    /// </summary>
    public void OnPlayGameTimes(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_PLAY_GAME_TIMES,args);
    }

    /// <summary>
    /// Sends GuideTutorial__, not GuideTutorial1, which OnGuideCottage uses.
    /// </summary>
    public void OnGuideTutorial(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_GUIDE_NEW,args);        
    }

    /// <summary>
    /// Reports ThanksgivingDetails; OnPlayGameThanksgivingLevelTimes below reports SpecialLevels
    /// instead.
    /// </summary>
    public void OnPlayThanksgiving(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_THANKSGIVING,args);         
    }

	public void OnPlayGameInfiniteLevelTimes(params string[] args)
	{		
		AnalyticsManager.GetSingleton().OnEvent(EVENT_PLAY_GAME_INFINITED_TIMES,args); 
	}

    public void OnPlayGameThanksgivingLevelTimes(params string[] args)
    {      
        AnalyticsManager.GetSingleton().OnEvent(EVENT_PLAY_GAME_THANKSGIVING_TIMES,args);
    }

    //Revive
    public void OnRevive(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_REVIVE,args);
    }

    public void OnCurrency(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_CURRENCY,args);  
    }

    /// <summary>
    /// Skips AnalyticsManager and reports a GameAnalytics design event whose id is eventname.
    /// </summary>
    public void OnCustomEvent(string eventname)
    {

        GameAnalytics.NewDesignEvent(eventname);
    }

    public void OnEventCurrency(string currency, int amount, string sku, string receipt)
	{
   
    }

    /// <summary>
    /// Reports InfiniteDetails, apart from the plain Revive event that OnRevive sends.
    /// </summary>
    public void OnReviveInfinite(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_REVIVE_INFINITE,args);
    }

    /// <summary>
    /// This wrapper takes ints, while the others take strings or objects: they are joined into the
    /// event's name.
    /// </summary>
    public void OnRestore(params int[] args)
    {
        // OnRestore(2, 5) reports "Restore:2:5"; with no ints the name is just "Restore:".
        AnalyticsManager.GetSingleton().OnEvent(EVENT_RESTORE + ":" + string.Join(":", args));
    }

    //主题是: 点击Kitty，Kitty说话的条数
    public void OnClickKitty()
    {
        // Sends the event name alone, with no arguments.
        AnalyticsManager.GetSingleton().OnEvent(EVENT_CLICK_KITTY);
    }
    //主题是: 游戏设置开关的次数(touch开关(1) 或者 touch开关(2)) - NOTIFICATION次数 - MUSIC次数 - SFX次数
    public void OnClickSettings(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_SETTINGS,args);
    }

    /// <summary>
    /// Object arguments go on unconverted, unlike the string-only wrappers above.
    /// </summary>
    public void OnShop(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_SHOP,args);
    }

    // <param name="args">exp: Hero,Hero_50</param>
    public void OnHeroAltar(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_HERO_ALTAR,args);
    }
    //主题是: 选择省电模式 - 主题对应的"Set_Level"的值1 - 主题对应的Set_Level的值2
    public void OnPower(params string[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_POWER,args);
    }
    //主题是: 调用金币消耗的事件名称(GoldConsume) - 金币标签(HERO_ATLAR, SPIN_LUCKY, ROLLING_BALL, CONTINUE, PURCHASE ) - 数额, 当前拥有的金币
    public void OnGoldConsume(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_GOLD_SONSUME,args);
    }
    //主题是: 调用金币获得的事件名称(GoldGet) - 金币标签(MISSION, SPIN_LUCKY, WORLD_MAP, AD, HERO_ALTAR, INIT) - 数额, 当前拥有的金币
    public void OnGoldGet(params object[] args)
    {
        // Reports GoldGet; the matching spend event is sent by OnGoldConsume.
        AnalyticsManager.GetSingleton().OnEvent(EVENT_GOLD_GET,args);
    }

    public void HDCOnGoldGet(string reason, string goldDetailFree, string goldCurrentGold, string totalAmount)
    {

    }
    /// <summary>
    /// Same-argument alias of HDCOnGoldGet.
    /// </summary>
    public void PELTATIAOnGoldGet(string reason, string goldDetailFree, string goldCurrentGold, string totalAmount) { HDCOnGoldGet(reason, goldDetailFree, goldCurrentGold, totalAmount); }

    // 玩家进入关卡
    public void HDCOnPlayerStageStart(string stageType,string stageId,string stageCount)
    {

    }

    // 玩家结束关卡
    public void HDCOnPlayerStageFinish(string stageType,string stageId,string stageCount,string resultType)
    {

    }

    //主题是: 消耗钻石的总和
    public void OnMoneyConsume(params object[] args)
    {
        // Reports DiamondConsume; gold spending goes through OnGoldConsume instead.
        AnalyticsManager.GetSingleton().OnEvent(EVENT_MONEY_SONSUME,args);
    }
    //主题是: 获取钻石的总和
    public void OnMoneyGet(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_MONEY_GET,args);
    }
    //主题是: 跟小屋相关
    public void OnCottage(int cottage, params object[] args)
    {
        // The cottage number fills the {0} slot, so cottage 3 reports as "Level3Details".
        AnalyticsManager.GetSingleton().OnEvent(string.Format(EVENT_COTTAGE,cottage), args);
    }
    //主题是: 道具购买
    public void OnBonusPurchase(params object[] args)
    {
        // Loose-argument ItemPurchase event; OnItemPurchase below takes typed values through a
        // separate AnalyticsManager call.
        AnalyticsManager.GetSingleton().OnEvent(EVENT_BONUS_PURCHASE,args);
    }
     //exp:GuideTutorial1 (%ID)
    public void OnGuideCottage(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_GUIDE_LEVEL,args);
    }
    //主题是: 天赋加成
    public void OnTalent(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_TALENT,args);
    }
    //主题是: 道具掉率
    public void OnBonusDrop(params object[] args)
    {
        // Reports ItemDrop with the given arguments.
        AnalyticsManager.GetSingleton().OnEvent(EVENT_BONUS_DROP_PROBABILITY,args);
    }
    public void OnRateUs(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_RATE_US,args);
    }

    public void OnSpAd(params object[] args)
    {
        // Reports under Ads, distinct from the VideoAd name that OnAd sends.
        AnalyticsManager.GetSingleton().OnEvent(EVENT_HERO_AD,args);
    }

    //主题是: 玩家解锁道具槽
    public void OnUnlockItemSlot(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_UNLOCK_ITEM_SLOT,args);
    }

    //主题是: 玩家看广告
    public void OnAd(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_AD,args);
    }

    //主题是: 玩家随机获取道具时，不重复出的道具id
    public void OnRandomItem(params object[] args)
    {
        // Reports RandomItem with whatever ids the caller passes.
        AnalyticsManager.GetSingleton().OnEvent(EVENT_RANDOM_ITEM,args);
    }

    public void OnMusicLib(params object[] args)
    {
        AnalyticsManager.GetSingleton().OnEvent(EVENT_MUSIC_LIB,args);
    }

    //主题是: 玩家支付
    public void OnPay(string productName, double price, string currencyType, double virtualCurrencyAmount,string paymentType)
    {
        // Forwards the purchase details unchanged to AnalyticsManager.OnChargeRequest;
        // OnPaySuccess later carries no details of its own.
        AnalyticsManager.GetSingleton().OnChargeRequest(productName,price,currencyType,virtualCurrencyAmount,paymentType);
    }

    //主题是: 玩家开始关卡
    public void OnMissionBegin (string missionid)
    {
        // Forwards the mission id unchanged.
        AnalyticsManager.GetSingleton().OnMissionBegain (missionid);
    }
    //主题是: 玩家达到Finish条件
    public void OnMissionComplete (string missionid)
    {
        AnalyticsManager.GetSingleton().OnMissionComplete (missionid);
    }
    //主题是: 玩家(Finish)原因未知失败
    public void OnMissionFailed (string missionid, string result)
    {
        AnalyticsManager.GetSingleton().OnMissionFailed (missionid, result);
    }

    //主题是: 玩家购买道具
    public void OnItemPurchase(string item,int itemNumber,double priceInVirtualCurrency)
    {
        // Item, count and price in virtual currency pass through unchanged.
        AnalyticsManager.GetSingleton().OnItemPurchase(item,itemNumber,priceInVirtualCurrency);
    }

    public void OnItemUse(string item,int itemNumber)
    {
        // Item and count go through unchanged; no event-name constant is involved.
        AnalyticsManager.GetSingleton().OnItemUse(item,itemNumber);
    }

    //主题是: 玩家支付后的奖励
    public void OnPaySuccess()
    {
        // Writes a marker line to the Unity console before reporting the success.
        Debug.Log("########## TalkingData OnPaySuccess ###########");
        AnalyticsManager.GetSingleton().OnChargeSuccess();
    }
}
