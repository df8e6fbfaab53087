/*
 * Hosts the tabbed shop panel. Each UIShopTabItem's mTabId indexes both a content object in
 * mShopItems and a tab in mToggleItems. On opening, the panel selects the tab named by the static
 * OpenTableItemId and then resets that value to 1, so a caller sets it before opening to land on
 * another tab. While tab 1 (free items) or tab 2 (free coins) is current, Update polls ad
 * availability every half second and turns that tab's ad entry on or off. The panel also keeps the
 * gold label current, shows a one-time marker for the coin tab and forwards discount updates to
 * tab 1's items.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShop : UIPanelBase
{
    public const string UIName = "UIShop";
    private static UIShop _instance;
    /// <summary>
    /// Read once when the open animation begins and then reset to 1.
    /// </summary>
    public static int OpenTableItemId = 1;

    public UIButton mBack;
    private UIToggle mToggle;

    public List<GameObject> mShopItems;
    public List<UIShopTabItem> mToggleItems;
    public GameObject mCurrent;
    public UIScrollView scrollView;
    public UIGrid uitoolbar;
    public UIPanel mpanel;
    public UILabel uimoney;
    public UILabel uigold;
    public GameObject BackDark;

    public UISprite SpriteNewAd;
    public UISprite SpriteNewFunctionCoin;
    public UIButton ButtonRestore;

    float timeDetal = 0;

    /// <summary>
    /// Set by SelectTab and used as an index into mToggleItems in UpdateAdAvaliable.
    /// </summary>
    public int CurrentTableItemId;
    
    public override string GetUIName()
    {
        return UIName;
    }

    public static UIShop GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
        MessageDispatcher.RemoveObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
        MessageDispatcher.RemoveObserver(RefreshNewAdTag, RSMessageType.RefreshNewAdTag);
		MessageDispatcher.RemoveObserver(UpdateDiscount, RSMessageType.UpdateDiscount);
    }

   
    void Start()
    {
        EventDelegate.Add(mBack.onClick, OnClickClose);
        UIEventListener.Get(BackDark).onClick += OnClickBack;
        EventDelegate.Add(ButtonRestore.onClick, OnRestore);
        // Invoke finds the method by its name string, so renaming Refresh would stop this deferred
        // grid and panel refresh without a compile error.
        Invoke("Refresh", 0.03f);
        UpdateCost();

        MessageDispatcher.AddObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
        MessageDispatcher.AddObserver(RefreshNewAdTag, RSMessageType.RefreshNewAdTag);
		MessageDispatcher.AddObserver(UpdateDiscount, RSMessageType.UpdateDiscount);

        SpriteNewAd.gameObject.SetActive(false);
        ShowTipNewFunctionCoin();
    }


	public void UpdateDiscount()
	{
		// Touches only the items of tab 1, so mToggleItems needs at least two entries.
		for(int i=0;i<mToggleItems[1].ShopItemList.Count;i++)
		{
			UIShopItem item = mToggleItems[1].ShopItemList[i];
			item.UpdateDiscount();
		}
	}

    public void ShowTipNewFunctionCoin()
    {
        // The key is missing or 0 until the coin tab is first selected, so the marker stays
        // visible until then.
        bool coinTabSeen = PlayerPrefs.GetInt("NewFunctionCoin", 0) == 1 ? true : false;

        SpriteNewFunctionCoin.gameObject.SetActive(!coinTabSeen);
    }



    public void UpdateCost()
    {
        uigold.text = ProxyManager.playerDataProxy.mPlayer.gold.ToString();
    }

    public void RefreshNewAdTag()
    {
    }

    void Refresh()
    {
        uitoolbar.repositionNow = true;
        mpanel.SetDirty();
        mpanel.Refresh();
    }

    void OnClickBack(GameObject obj)
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }

    void Update()
    {
        // Uses scaled Time.deltaTime, so this polling pauses while the time scale is zero.
        timeDetal+=Time.deltaTime;
        if(timeDetal > 0.5f)
        {
            timeDetal = 0;
            RefreshNewAdTag();
            if (CurrentTableItemId == 1 || CurrentTableItemId == 2)
            {
                UpdateAdAvaliable();
            }
        }
    }

    public void UpdateAdAvaliable()
    {
        PlayerData player = PlayerDataPrefs.GetSingleton().GetPlayerData();
        // Tab 1's ad entry has type Ad; every other tab is treated as Ad_remove_free.
        ShopitemType type = (CurrentTableItemId == 1) ? ShopitemType.Ad : ShopitemType.Ad_remove_free;

        // Both checks must pass: first the general shop ad allowance, then the allowance tied to
        // the current tab.
        if (!player.IsAdAvaliable(WAY_OF_WATCH.Shop, false))
        {
            mToggleItems[CurrentTableItemId].SetAdItemState(false,type);
            return;
        }

        // Tab 1 checks FreeItem and any other tab checks FreeCoinWithNoMoney.
        if (!player.IsAdAvaliable(CurrentTableItemId==1?WAY_OF_WATCH.FreeItem:WAY_OF_WATCH.FreeCoinWithNoMoney, false))
        {
            mToggleItems[CurrentTableItemId].SetAdItemState(false, type);
        }
        else
        {
            mToggleItems[CurrentTableItemId].SetAdItemState(true, type);
        }
    }

    void OnEnable()
    {
        RefreshNewAdTag();
        ShowTipNewFunctionCoin();
        // Runs with whatever CurrentTableItemId holds when the panel is enabled, before any tab is
        // selected again.
        UpdateAdAvaliable();

    }


    void OnClickClose()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }

    void OnRestore()
    {
        GameAnalyticsManager.GetSingleton().OnRestore(1);
    }

    public void SelectTab(UIShopTabItem tabitem)
    {
        CurrentTableItemId = tabitem.mTabId;

        if(tabitem.mTabId == 2)
        {
            bool coinTabSeen = PlayerPrefs.GetInt("NewFunctionCoin", 0) == 1 ? true : false;
            if (!coinTabSeen)
            {
                SpriteNewFunctionCoin.gameObject.SetActive(false);
                PlayerPrefs.SetInt("NewFunctionCoin", 1);
            }

        }

        // The following line hides the button unconditionally, so it ends up hidden on every tab.
        ButtonRestore.gameObject.SetActive(tabitem.mTabId == 0 || tabitem.mTabId == 2 ? true : false);
        ButtonRestore.gameObject.SetActive(false);

        if (tabitem.mTabId == 1 || tabitem.mTabId == 2)
        {
            RefreshNewAdTag();
        }
        // Hides the previous tab's content before the new one is shown and remembered.
        if (mCurrent != null)
        {
            mCurrent.SetActive(false);
        }

        if (tabitem.mTabId == 1)
        {
            // Fetches an incentivized ad in advance under a placement name for the tab being
            // opened.
            AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Incentivized, "shopfreeitem");

        }
        if (tabitem.mTabId == 2)
        {
            AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Incentivized, "shopfreecoins");

        }
        tabitem.Init();
        mShopItems[tabitem.mTabId].SetActive(true);
        mCurrent = mShopItems[tabitem.mTabId];

        UpdateAdAvaliable();

        // ResetPosition runs 0.03 seconds later, again through a name-based Invoke.
        Invoke("RefreshScrollView", 0.03f);
    }
        
    public void RefreshScrollView()
    {
        scrollView.ResetPosition();

    }

    protected override void OnPlayOpenAnimBegine()
    {
        // Selects the requested tab first, then restores the default so later openings land on tab
        // 1.
        SelectTab(mToggleItems[OpenTableItemId]);
        OpenTableItemId = 1;
    }
}
