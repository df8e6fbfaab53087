/*
 * Runs the detail popup for a shop hero, opened from UIShopItem, where the hero can be bought with
 * gold after a confirmation dialog or with real money through IAPManager. Init stores the template
 * and, for hero templates only, hides both buy buttons once the hero is owned and shows the
 * discounted gold price and the store or fallback money price. Awake wires the buttons, and from
 * Start until destruction the gold label follows GoldOrMoneyChange.
 */
using UnityEngine;

public class UIShopItemDetail : UIPanelBase
{
	public const string UIName = "UIShopPOP";
	private static UIShopItemDetail _instance;
	
	public UIGrid btngrid;
    

	public ShopitemType type;
	public UIHeroInfo info;

	public UIButton btnBack;
	public UIButton ButtonBuyIAP;
	public UIButton btnBuy;
	UNetPkg.ShopTemplate template;

	public UILabel uimoney;
	public UILabel uigold;
    public GameObject BackDark;

    public GameObject ObjClickHero;
    public UILabel LabelPriceGold, LabelPriceIAP;
    public UISprite SpriteDiscount;
    public UILabel LabelDiscount;
	
	public override string GetUIName()
	{
		return UIName;
	}

	public static UIShopItemDetail GetSingleton()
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
		EventDelegate.Add(btnBack.onClick, OnClickClose);
		EventDelegate.Add(btnBuy.onClick, OnClickBuy);
        UIEventListener.Get(ObjClickHero).onClick = OnClickHero;
        EventDelegate.Add(ButtonBuyIAP.onClick, OnClickCurrency);
        UIEventListener.Get(BackDark).onClick = OnClickBack;
	}

	void OnDestroy()
	{
		_instance = null;
		MessageDispatcher.RemoveObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
	}

	void Start()
	{
		UpdateCost();
		MessageDispatcher.AddObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
	}



	public void Init(UNetPkg.ShopTemplate shop)
	{
        Debug.Log("init");
		template = shop;
        // The gold buy button is shown first; for non-hero types it stays shown and the labels
        // keep their old values.
        btnBuy.gameObject.SetActive(true);

		switch ((ShopitemType)shop.Type)
		{
		case ShopitemType.Hero:
            bool exist =ProxyManager.heroGameDataProxy.Exist(shop.Itemsid, true);
            btnBuy.gameObject.SetActive((exist == true) ? false : true);
            ButtonBuyIAP.gameObject.SetActive(!exist);
			info.gameObject.SetActive(true);
			info.InitbyTemplateId(shop.Itemsid);
            // A discount of 75 with Price 200 gives 0.75 × 200 = 150 as the gold label.
            int discount = ProxyManager.playerDataProxy.GetFinalDiscountByItemId(template.Itemsid);
            float discountRate = discount / 100.0f;
            LabelPriceGold.text = (shop.Price * discountRate).ToString();

            if (discount == 100)
            {
                CloseItemDiscount();
            }
            else
            {
                ShowItemDiscount();
                LabelDiscount.text = Utility.GetDiscountText(discount);
            }

            // CurrencyPrice is in hundredths, so 299 becomes 2.99. It is used only when the store
            // returns an empty price.
            float currencyPrice = shop.CurrencyPrice / 100.0f;

            string price = PaymentManager.GetSingleton().GetProductPrice(template.ProductIdentifier);
            if (price != string.Empty)
            {
                LabelPriceIAP.text = price;
            }
            else
            {
                LabelPriceIAP.text = Utility.Currency() + " " + currencyPrice.ToString();
            }

            SpriteDiscount.gameObject.SetActive(discount!=100);
			break;
		}
		

	}

    public void ShowItemDiscount()
    {
        SpriteDiscount.gameObject.SetActive(true);
        LabelDiscount.gameObject.SetActive(true);
    }

    public void CloseItemDiscount()
    {
        SpriteDiscount.gameObject.SetActive(false);
        LabelDiscount.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rechecks ownership of the stored template; it needs Init to have run first so that template
    /// is set.
    /// </summary>
    public void Refresh()
    {
        bool exist = ProxyManager.heroGameDataProxy.Exist(template.Itemsid, true);
        btnBuy.gameObject.SetActive((exist == true) ? false : true);
        ButtonBuyIAP.gameObject.SetActive(!exist);
    }

    void OnClickHero(GameObject obj)
    {
    }

    void OnClickClose()
    {
        UIPanelManager.Instance.CloseUI(UIShopItemDetail.UIName);
    }

    void OnClickCurrency()
    {

        // The product id is lowercased before it is passed to the purchase call.
        IAPManager.Instance.BuyConsumable(template.ProductIdentifier.ToLower());
        Debug.Log("--------------------[BuyConsumable]---------------:" + template.ProductIdentifier.ToLower());
    }

    void OnClickBack(GameObject obj)
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }

	void OnClickBuy()
	{
		// The confirmation is shown only if the dialog actually opened; ConfirmByHero runs once
		// the player confirms.
		if (UIPanelManager.Instance.OpenUI(UISecondConfirm.UIName))
		{
			FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
            UISecondConfirm.GetSingleton().Show(TEXT_DEFINES.ID.describe_25, ConfirmByHero);
		}


	}

    public void ConfirmByHero()
    {
        // Buys one unit with coin payment and then closes this popup.
        ProxyManager.shopGameDataProxy.Buy(template, 1, PAYMENT_TYPE.COIN);
        UIPanelManager.Instance.CloseUI(UIShopItemDetail.UIName);
    }

    public void UpdateCost()
    {
        uigold.text = ProxyManager.playerDataProxy.mPlayer.gold.ToString();
    }
}
