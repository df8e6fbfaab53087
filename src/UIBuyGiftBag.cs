/*
 * Shows a purchasable gift bag and starts its payment. Init looks up the bag's config by id and
 * shows its discount and price. It then fills the grid with one cell for the coins, one for the
 * hero and one per item before repositioning it. OnBuyClick reads the shop template for the shopId
 * saved by Init and hands it to the player proxy's Purchase, so Init must run before the buy
 * button is usable.
 */
using DG.Tweening;
using UnityEngine;

public class UIBuyGiftBag : UIPanelBase
{
    public const string UIName = "UIBuyGiftBag";

    private static UIBuyGiftBag _instance;

    public GameObject GiftItem;
    GiftData giftData;

    public Transform Grid;
    UIGrid uiGrid;

    public GameObject BuyBtn;
    UIButton btn_getGift;
    BoxCollider GetGiftBtnCol;
    UISprite sGetGiftBtn;

    private int buyGiftbagId;

    public UIButton btn_close;

    public UILabel lbl_price;
    public UILabel lbl_discount;

    /// <summary>
    /// Set by Init and read by OnBuyClick.
    /// </summary>
    int shopId ;

    
    public static UIBuyGiftBag GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    public override string GetUIName()
    {
        return UIName;
    }

    /// <summary>
    /// Caches the grid and buy-button components and wires both buttons once.
    /// </summary>
    void Awake()
    {
        base.Awake();
        _instance = this;
        uiGrid = Grid.GetComponent<UIGrid>();
        btn_getGift = BuyBtn.GetComponent<UIButton>();
        GetGiftBtnCol = BuyBtn.GetComponent<BoxCollider>();
        sGetGiftBtn = BuyBtn.GetComponent<UISprite>();

        EventDelegate.Add(btn_getGift.onClick, OnBuyClick);

        EventDelegate.Add(btn_close.onClick, OnBtnCloseClick);
    }


    public void Init(int _buyGiftbagId)
    {
        buyGiftbagId =_buyGiftbagId;
        giftData = ProxyManager.dataConfigDataProxy.GetBuyGiftDataById(_buyGiftbagId);
        shopId = giftData.shopId;
        
        // The discount fraction becomes a whole percentage, truncated: 0.5 shows as 50.
        lbl_discount.text = string.Format(Utility.GetString(TEXT_DEFINES.ID.GUI_text_292), (int)(giftData.discount * 100f));

        UNetPkg.ShopTemplate config = ProxyManager.shopDataProxy.GetTemplateById(shopId);

        // CurrencyPrice is held in hundredths, so 499 becomes 4.99 for the fallback label.
        float price = config.CurrencyPrice / 100f;

        string priceStr =  PaymentManager.GetSingleton().GetProductPrice(config.ProductIdentifier);

        // A non-empty store price from PaymentManager takes precedence over the configured price.
        if(priceStr != string.Empty)
        {
            lbl_price.text = priceStr;
        }
        else
        {
            lbl_price.text = Utility.Currency() + " " +price;
        }
        
        

        // Cells are added coins, hero, then items; a zero coin count or a zero hero id adds no
        // cell.
        InsitanceGameobject(0, giftData.coinCount);

        //英雄显示，不显示数量
        InsitanceGameobject(giftData.heroId, 0);

        for (int i = 0; i < giftData.items.Count; i++)
        {
            InsitanceGameobject(giftData.items[i].id, giftData.items[i].count);
        }

        uiGrid.Reposition();
    }

    string GetIAPPriceById(int _id)
    {
        string shopStr =  ProxyManager.shopDataProxy.GetProductIdentifierByHeroId(_id);
        
        string priceStr =  PaymentManager.GetSingleton().GetProductPrice(shopStr);

        return priceStr;
    }

    string GetCurrencyPriceById(int _id)
    {
        UNetPkg.ShopTemplate config = ProxyManager.shopDataProxy.GetTemplateByShopId(_id);

        return (config.CurrencyPrice/100f).ToString();
    }

    void OnBuyClick()
    {
        UNetPkg.ShopTemplate config = ProxyManager.shopDataProxy.GetTemplateByShopId(shopId);

        ProxyManager.playerDataProxy.Purchase(config.ProductIdentifier, config.CurrencyPrice, config.PropId, string.Empty, string.Empty);

    }

    public void OnBtnCloseClick()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }

    /// <summary>
    /// An id of 0 means coins and a count of 0 means the hero, so any nonzero id with count 0 is
    /// drawn as the hero, and 0 for both adds nothing.
    /// </summary>
    private void InsitanceGameobject(int _id, int _count)
    {
        if (_id == 0 && _count == 0)   //reset data detect
            return;

        // Each call clones GiftItem and parents it under Grid, keeping the clone at unit scale.
        GameObject go = GameObject.Instantiate(GiftItem) as GameObject;
        go.SetActive(true);
        go.transform.parent = Grid;
        go.transform.localScale = Vector3.one;
        UIBuyGiftBagItem _btnItem = go.GetComponent<UIBuyGiftBagItem>();

        //默认钱
        if (_id == 0)        
        {
            _btnItem.Init("gold_level_1","frame_pay_package01", string.Format("X{0}",_count.ToString()),GoodType.Item);         
        }
        //hero
        else if(_count ==0)
        {
            UNetPkg.HeroTemplate template = ProxyManager.heroDataProxy.GetTemplateById(giftData.heroId);
            // The background name ends in the hero id divided by 100, truncated: hero 305 gives
            // frame_pay_package03.
            _btnItem.Init(template.NameIcon,"frame_pay_package0"+ (giftData.heroId/100),Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Name)),GoodType.Hero);         
        }

        else
        {
            _btnItem.Init(ProxyManager.itemProxy.GetTemplateById(_id).Icon,"frame_pay_package01", string.Format("X{0}",_count.ToString()),GoodType.Item);
        }
    }
}
