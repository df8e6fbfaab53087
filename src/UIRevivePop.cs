/*
 * Runs the revive popup, which offers three ways to continue: spending an owned revive item,
 * buying one with gold at a rising price, or watching an ad. Closing the popup ends the game
 * instead. Awake reads the gold price ladder from a comma-separated config entry. Start wires the
 * buttons, the gold-change message and the countdown callbacks. OnEnable resets the stay timer and
 * picks the use or buy layout. Each frame, Update adds real time, rechecks ad availability about
 * once a second and advances the countdown, whose end callback calls BattleManager's Revive.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRevivePop : UIPanelBase
{
	public const string UIName = "UIRevive_popup";
	/// <summary>
	/// Set in Awake, so GetSingleton returns whichever instance woke last.
	/// </summary>
	private static UIRevivePop _instance;

	public UIButton btnBack;
	public UIButton powerbuy;
	public UIButton poweruse; 
	public UILabel count;
	public UILabel price;
	public UILabel highScore;
	public GameObject newScore;
	public UILabel uigold;
    public GameObject ButtonPanel;
    public GameObject ObjButtonAd;
    public AdButtonState AdCoinButtonState;
    public UIButton ButtonClose;
    public UIButton ButtonAd;
    /// <summary>
    /// Set to zero in OnEnable, grows by real time in Update, and is passed to GameOver when the
    /// popup is closed.
    /// </summary>
    public float TimeStay;
    public UISprite SpriteCountDown;
    public UITweener CountDownTweener;
    public GameObject MainPanel;
    public CountDown CountDownObj;
    float TimeDelta = 0;
    float DelayDuration = 0.35f;
    public bool AdPlayEnable = true;
	int testCount=0;

    private bool CountDownFlag = false;
    private float TimeDelta2=0;

	int ItemPrice;

    public UISprite SpriteIconGold; 

    /// <summary>
    /// Index into ReviveGoldList and the count of gold purchases on this panel; OnPowerBuy raises
    /// it only after a successful charge.
    /// </summary>
    public int ReviveCount = 0;
    public List<int> ReviveGoldList;

    public UISprite SpriteAdButtonPanel;
    public UISprite SpriteAdFeePlay;
    public TweenHeight TwHeight;
    public BoxCollider AdButtonCollider;

	public override string GetUIName()
	{
		return UIName;
	}
	public static UIRevivePop GetSingleton()
	{
		return _instance;
	}
	public static bool IsInitialized()
	{
		return _instance != null;
	}

     void OnDestroy()
	{
		MessageDispatcher.RemoveObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
	}

	void Awake()
    {
        _instance = this;

        ReviveGoldList = new List<int>();

        // A config value such as "10,20,40" yields the list [10,20,40]; any entry that is not an
        // integer makes int.Parse throw inside Awake.
        string[] reviveStr = ProxyManager.dataConfigProxy.GetDataConfigByID(DATA_CONFIG_DEFINES.ID.REVIVE_GOLD_NEED).Split(',');
        for(int i=0;i<reviveStr.Length;i++)
        {
            ReviveGoldList.Add(int.Parse(reviveStr[i]));
        }
    }
	// Use this for initialization
	void Start ()
    {
		EventDelegate.Add(powerbuy.onClick,OnPowerBuy);
		EventDelegate.Add(poweruse.onClick,OnPowerUse);
        EventDelegate.Add(ButtonClose.onClick, OnClickBack);
        EventDelegate.Add(ButtonAd.onClick, OnClickAd);

        MessageDispatcher.AddObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
        
        // The begin callback hides MainPanel and the end callback performs the revive, so the
        // countdown alone decides when play resumes.
        CountDownObj.SetCallBackDelegate(CallBackCountDownBegin, CallBackCountDownEnd);
    }

    public void CallBackCountDownBegin()
    {
        MainPanel.SetActive(false);
    }

    public void CallBackCountDownEnd()
    {
        BattleManager.GetSingleton().Revive();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // RealTime.deltaTime is unscaled, so these timers keep counting even while the game's time
        // scale is zero.
        TimeStay += RealTime.deltaTime;

        TimeDelta+=RealTime.deltaTime;

        TimeDelta2 += RealTime.deltaTime;
        // Limits the ad availability check to roughly once per second instead of every frame.
        if (TimeDelta2 > 1.0f)
        {
            TimeDelta2 = 0;
            UpdateAdAvaliable();
        }

        // The countdown only advances through this call, so it moves only while this component is
        // enabled and updating.
        CountDownObj.UpdateCountDown();
    }

    public void PlayCountDown()
    {
        // Raises the player's stored revive counter, which is separate from this panel's
        // ReviveCount field.
        ProxyManager.playerDataProxy.ReviveCount++;
        Debug.Log("reviveCount:" + ProxyManager.playerDataProxy.ReviveCount);
        CountDownObj.PlayCountDown();
    }

    void OnClickAd()
    {
        PlayerData player = PlayerDataPrefs.GetSingleton().GetPlayerData();
        // Returns with no effect when the player may not watch a revive ad now.
        if (!player.IsAdAvaliable(WAY_OF_WATCH.Revive, true))
        {
            return;
        }
        // The flag is set before the countdown starts, and the data is saved after it.
        BattleManager.GetSingleton().ReviveHero = true;
        UIRevivePop.GetSingleton().PlayCountDown();
        Utility.SaveData();

    }

    public void OnClickBack()
    {
        UIPanelManager.Instance.CloseUI(UIRevivePop.UIName);
        BattleManager.GetSingleton().GameOver(TimeStay, true);
    }

	/// <summary>
	/// Chooses the layout from the bag count: with at least one revive item it shows the use button
	/// and "X" plus the count; otherwise it shows the buy button and the gold price.
	/// </summary>
	void Init()
	{

		UNetPkg.ItemTemplate template = ProxyManager.itemProxy.GetTemplateById((int)ITEM_TYPE.REVIVE);
		int itemCount = ProxyManager.bagDataProxy.GetItemCount(template.Id);
		if(itemCount>0)
		{
			powerbuy.gameObject.SetActive(false);
			poweruse.gameObject.SetActive(true);
			this.count.gameObject.SetActive(true);
			price.gameObject.SetActive(false);
            SpriteIconGold.gameObject.SetActive(false);
			this.count.text = "X"+itemCount;
		}
		else
		{
			powerbuy.gameObject.SetActive(true);
			poweruse.gameObject.SetActive(false);
			this.count.gameObject.SetActive(false);
			price.gameObject.SetActive(true);
            SpriteIconGold.gameObject.SetActive(true);
            // Caches the price that OnPowerBuy later charges, so the label and the charge agree
            // until Init runs again.
            ItemPrice = GetReviveGoldNeed();
			price.text = ItemPrice.ToString();
		}
	}

    /// <summary>
    /// Clamps to the last ladder step. With [10,20,40], a ReviveCount of 1 gives 20 and a
    /// ReviveCount of 5 gives 40. An empty list makes max-1 negative and the indexer throws.
    /// </summary>
    public int GetReviveGoldNeed()
    {
        int max = ReviveGoldList.Count;
        if(ReviveCount>=max)
        {
            return ReviveGoldList[max-1];
        }
        else
        {
            return ReviveGoldList[ReviveCount];
        }
    }
	

	void OnPowerBuy()
	{
        // Only a successful gold charge advances ReviveCount and goes on to the item use and the
        // analytics event.
        if (ProxyManager.shopGameDataProxy.ProcessCost(PriceType.Gold, ItemPrice, string.Empty))
        {
            ReviveCount++;
            ProxyManager.bagDataProxy.ProcessItemUse((int)ITEM_TYPE.REVIVE);
            GameAnalyticsManager.GetSingleton().OnRevive("ReviveType","GoldBuy");
        }
	}
	
	void OnPowerUse()
	{
		ProxyManager.bagDataProxy.UseItem((int)ITEM_TYPE.REVIVE);
        GameAnalyticsManager.GetSingleton().OnRevive("ReviveType", "Item");
	}

	void OnEnable()
	{
		MainPanel.SetActive(true);
		// The high score label shows the cottage record from its proxy.
		highScore.text =ProxyManager.cottageGameDataProxy.GetCottageRecord().ToString();
		UpdateCost();
        TimeStay = 0;

        // Sets the ad button state right away rather than waiting up to a second for Update's next
        // check.
        UpdateAdAvaliable();
        Init();
    }

    public void UpdateAdAvaliable()
    {
        PlayerData player = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (!player.IsAdAvaliable(WAY_OF_WATCH.Revive, false))
        {
            AdCoinButtonState.SetDisable();
        }
        else
        {
            AdCoinButtonState.SetEnable();
        }
    }

	void UpdateCost()
	{
		uigold.text = ProxyManager.playerDataProxy.mPlayer.gold.ToString();

	}

    public void LockAdPlay()
    {
    }

    public void UnLockAdPlay()
    {   
    }
}
