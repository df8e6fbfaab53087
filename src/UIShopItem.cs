/*
 * Displays one shop entry and fills it from a ShopTemplate according to its ShopitemType. Hero
 * entries show hero info and an owned marker. Item entries show a name, description and icon, or
 * become a free ad entry. Coin entries show a store price with a fallback, or become a free ad
 * entry. Prices are scaled by a per-item discount percentage from the player proxy, where 100
 * means full price. A buy click posts SelectItem with the template, then opens a hero or item
 * detail panel or, for coins, starts a purchase through the player proxy. Each HeroChange message
 * reruns Init with the stored template.
 */
using UnityEngine;

public class UIShopItem : MonoBehaviour
{
	public ShopitemType mtype;
	public UILabel mName;
	public UISprite mPriceIcon;
	public UILabel uiPrice;
	public UISprite mIconBoard;
	public UIHeroInfo heroinfo;
	public UIShopItemInfo shopinfo;
	public GameObject buttonBuy;
	/// <summary>
	/// Stored by Init and null before it runs, which OnEnable checks for before refreshing the
	/// discount.
	/// </summary>
	UNetPkg.ShopTemplate mtempalte;
	public GameObject hasBuy;
	public GameObject ObjPrice;
    public UIButton ButtonAd;

    public int ItemId;
    public UILabel LabelNoAds;
    public UISprite SpriteCoin;
    public UISprite SpritePanel;
    public UISprite SpriteLightEffect;

    public UISprite SpriteNew;

    /// <summary>
    /// Its meaning depends on the branch: Hero entries store ShopitemType.Hero, Item entries the
    /// item template's Type, and Coin entries the template's Itemsid. It is compared against Ad,
    /// Ad_remove and Ad_remove_free.
    /// </summary>
    public int ItemType;

    public UISprite SpriteDiscount;
    public UILabel LabelDiscount;

    public UIButton ButonAdFreeCoin;
    public AdButtonState AdCoinButtonState;

    bool New = false;

	void Start ()
	{
		UIEventListener.Get(buttonBuy).onClick += OnClickBuy;


        // Not every entry prefab has the free-ad button, so it is wired only when assigned.
        if(ButonAdFreeCoin!=null)
        {
            EventDelegate.Add(ButonAdFreeCoin.onClick, OnClickAdFreeCion);
        }

        MessageDispatcher.AddObserver(Refresh, RSMessageType.HeroChange);
	}

    public void CloseItemDiscount()
    {
        if(SpriteDiscount!=null)
        {
            SpriteDiscount.gameObject.SetActive(false);
            LabelDiscount.gameObject.SetActive(false);
        }
    }

    public void ShowItemDiscount()
    {
        if (SpriteDiscount != null)
        {
            SpriteDiscount.gameObject.SetActive(true);
            LabelDiscount.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(Refresh, RSMessageType.HeroChange);
    }

    public void SoldOut()
    {
        mIconBoard.color=Color.black;
        if (SpriteCoin != null)
        {
            SpriteCoin.color = Color.black;
        }

        // Darkens the buy button and disables its collider so it no longer receives clicks.
        buttonBuy.GetComponent<UISprite>().color = Color.black;
        buttonBuy.GetComponent<BoxCollider>().enabled = false;
		uiPrice.text = Utility.GetString(TEXT_DEFINES.ID.describe_27);
    }

    public void ShowAd()
    {
        buttonBuy.SetActive(false);
        ObjPrice.SetActive(false);
    }

    public void DisableAd()
    {
    }

    public void EnableAd()
    {
    }

    public void ShowBuy()
    {
        buttonBuy.SetActive(true);
        ObjPrice.SetActive(true);
    }

    public void OnEnable()
    {
        // Coin entries skip the discount refresh because their price comes from the store.
        if (mtype != ShopitemType.Coin)
        {
            if (mtempalte != null)
            {
                UpdateDiscount(mtempalte);
            }
            if (SpriteNew != null)
            {
				SpriteNew.gameObject.SetActive(false);
            }
        }
    }

	public void UpdateDiscount()
	{
		UpdateDiscount(mtempalte);
	}

    public void UpdateDiscount(UNetPkg.ShopTemplate item)
    {
        // Ad entries hide the discount badge and leave the price text as it is.
        if(IsAdType())
        {
            CloseItemDiscount();
            return;
        }

        // The discount is a percentage of full price. For example, 80 with Price 50 gives 0.8 × 50
        // = 40. A fractional result such as 22.5 is shown as written.
        int discount = ProxyManager.playerDataProxy.GetFinalDiscountByItemId(item.Itemsid);
        if (discount == 100)
        {
            CloseItemDiscount();
            uiPrice.text = item.Price.ToString();
        }
        else
        {
            ShowItemDiscount();
            if (LabelDiscount != null)
            {
                LabelDiscount.text = Utility.GetDiscountText(discount);
            }
            float dicountFloat = discount / 100.0f;
            uiPrice.text = (item.Price * dicountFloat).ToString();

        }
    }

    public bool IsAdType()
    {
        return ItemType == (int)ShopitemType.Ad;
    }

    public void Init(UNetPkg.ShopTemplate item, ShopitemType type)
	{
		mtempalte = item;
		mtype = type;
        New = (item.New == 1);

        if (uiPrice != null)
        {
            // Runs before the switch assigns ItemType, so the IsAdType check inside UpdateDiscount
            // sees the value left by any earlier Init.
            int discount = ProxyManager.playerDataProxy.GetFinalDiscountByItemId(item.Itemsid);
            if (discount == 100)
            {
                uiPrice.text = item.Price.ToString();
            }
            else
            {
                float dicountFloat = discount / 100.0f;
                uiPrice.text = (item.Price * dicountFloat).ToString();
            }

            UpdateDiscount(mtempalte);
        }

        

		switch (type)
		{
		case ShopitemType.Hero:
			UNetPkg.HeroTemplate hero = ProxyManager.heroDataProxy.GetTemplateById(item.Itemsid);
			if (hero != null)
			{
				heroinfo.InitByTemplate(hero);
			}
			
            ItemType = (int)ShopitemType.Hero;
            ItemId = hero.Type;
			bool owned = ProxyManager.heroGameDataProxy.Exist(item.Itemsid, true);
			buttonBuy.gameObject.SetActive(owned ? false : true);
			hasBuy.SetActive(owned);

			break;
		case ShopitemType.Item:
			UNetPkg.ItemTemplate itemtempl = ProxyManager.itemProxy.GetTemplateById(item.Itemsid);
			// The template's Name and Description hold numeric text ids, which int.Parse turns
			// into TEXT_DEFINES.ID values; non-numeric text throws.
			mName.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(itemtempl.Name));
			shopinfo.desc.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(itemtempl.Description));
			shopinfo.icon.spriteName = itemtempl.Icon;

            ItemType = itemtempl.Type;
            ItemId = itemtempl.Id;

            // An ad-type item swaps the buy button and price for the free-ad button and a restyled
            // panel.
            if (itemtempl.Type == (int)ShopitemType.Ad)
            {
                ButonAdFreeCoin.gameObject.SetActive(true);
                buttonBuy.gameObject.SetActive(false);
                SpritePanel.spriteName = "Btn_shop_item_free";

                ShowAd();
                mName.color = new Color(0.275f,0.137f,0.0589f);
                SpriteLightEffect.spriteName = "frame_shop_freebg";

                PlayerData player = PlayerDataPrefs.GetSingleton().GetPlayerData();
                if(player.IsAdAvaliable(WAY_OF_WATCH.Shop, false))
                {
                    EnableAd();
                }
                else
                {
                    DisableAd();
                }
            }
            else
            {
                buttonBuy.gameObject.SetActive(true);
                ButonAdFreeCoin.gameObject.SetActive(false);
            }

			break;
		case ShopitemType.Coin:
                Debug.Log("item.Itemsid:"+item.Itemsid);
			ItemType = item.Itemsid;

			// CurrencyPrice is stored in hundredths, so 499 becomes 4.99. It is used only when the
			// payment manager returns an empty price string.
			float fallbackPrice = mtempalte.CurrencyPrice/100f;  

			string price =  PaymentManager.GetSingleton().GetProductPrice(mtempalte.ProductIdentifier);
				Debug.Log("coin:" + mtempalte.ProductIdentifier);

                SpriteCoin.spriteName = mtempalte.Icon;
            
            		// The localized name is a format string into which the template's Price is
            		// inserted.
            		mName.text = string.Format(Utility.GetString((TEXT_DEFINES.ID)int.Parse(mtempalte.Name)),mtempalte.Price);
            
		if(price!=string.Empty)
		{
			uiPrice.text = price;
		}
		else
		{
            uiPrice.text = Utility.Currency()+" "+ fallbackPrice.ToString();
        }

            // Only an Ad_remove_free coin entry becomes a free-ad entry; every other coin entry
            // keeps its buy button.
            if (ItemType != (int)ShopitemType.Ad_remove_free)
            {
                buttonBuy.gameObject.SetActive(true);
                if (ButonAdFreeCoin != null)
                {
                    ButonAdFreeCoin.gameObject.SetActive(false);
                }
            }
            else
            {
                ButonAdFreeCoin.gameObject.SetActive(true);
                buttonBuy.gameObject.SetActive(false);
                SpritePanel.spriteName = "Btn_shop_item_free";
            }

			break;

		}
		

         if(type!=ShopitemType.Coin)
         {
			// For Item entries this replaces the name taken from the item template with the name
			// from the shop template.
			mName.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(mtempalte.Name));
			if (mtempalte != null)
			{
				UpdateDiscount(mtempalte);
			}
        }

        if (mPriceIcon != null)
        {
            // A Coin value of 1 selects the gold icon; any other value selects the hard currency
            // icon.
            mPriceIcon.spriteName = (item.Coin == 1 ? "icon_gold" : "icon_hard_currency");
        }

        // The no-ads label is only ever switched on here, never off.
        if (ItemType == (int)ShopitemType.Ad_remove)
        {

            LabelNoAds.gameObject.SetActive(true);
        }
	}

    void Refresh()
    {
        Init(mtempalte, mtype);
    }

    void OnClickAd()
    {
        PlayerData player = PlayerDataPrefs.GetSingleton().GetPlayerData();

        if (player.ShowAdWithIncentivized(WAY_OF_WATCH.Shop, true))
        {
            
        }
    }

    void OnClickAdFreeCion()
    {
        PlayerData player = PlayerDataPrefs.GetSingleton().GetPlayerData();
        // Item entries watch under the Shop allowance and all others under FreeCoinWithNoMoney;
        // the result is not used.
        if (mtype == ShopitemType.Item)
        {
            if (player.ShowAdWithIncentivized(WAY_OF_WATCH.Shop, true))
            {

            }
        }
        else
        {
            if(player.ShowAdWithIncentivized(WAY_OF_WATCH.FreeCoinWithNoMoney, true))
            {
                
            }
        }
    }

	void OnClickBuy(GameObject o)
	{
		// SelectItem is posted before the type-specific panel opens or the purchase starts.
		MessageDispatcher.PostMessageWithParam(RSMessageType.SelectItem,mtempalte);
		OnClick();
	}




	void OnClick()
	{
		switch(mtype)
		{
		case  ShopitemType.Hero:
			UIPanelManager.Instance.OpenUI(UIShopItemDetail.UIName);
			UIShopItemDetail.GetSingleton().Init(mtempalte);
			GameAnalyticsManager.GetSingleton().OnShop("PreviewHero",mtempalte.Name);
			break;
		case ShopitemType.Item:
			UIPanelManager.Instance.OpenUI(UIItemInfo.UIName);
			UIItemInfo.GetSingleton().InitItem(mtempalte);
			GameAnalyticsManager.GetSingleton().OnShop("PreviewItem",mtempalte.Name);
			break;
		case ShopitemType.Coin:
				// The Ad_remove purchase passes empty strings for the last two arguments; other
				// coin purchases pass the template's extra store id and the formatted display
				// name.
				if(ItemType==(int)ShopitemType.Ad_remove)
				{
					ProxyManager.playerDataProxy.Purchase(mtempalte.ProductIdentifier, mtempalte.CurrencyPrice, mtempalte.PropId,string.Empty,string.Empty);
				}
				else
				{
				ProxyManager.playerDataProxy.Purchase(mtempalte.ProductIdentifier, mtempalte.CurrencyPrice, mtempalte.PropId,mtempalte.huawei_id,string.Format(Utility.GetString((TEXT_DEFINES.ID)int.Parse(mtempalte.Name)),mtempalte.Price));
				}
			break;
		case ShopitemType.Gift:
			break;
		default:
			break;
		}
	}

}
