/*
 * Shows one shop row's item and buys it. InitItem fills the labels from the item template and
 * keeps the shop row. Buy opens the confirm dialog, and its yes runs ConfirmBuy, which buys one
 * and closes the panel. The gold label is drawn at Start and redrawn on each gold-or-money message
 * until the panel is destroyed.
 */
using UnityEngine;

/// <summary>
/// Item detail opened from a shop row: name, description, icon and the discounted price; Buy asks
/// for confirmation and then buys one with gold.
/// </summary>
public class UIItemInfo : UIPanelBase
{
    public const string UIName = "UIItemInfo";
    private static UIItemInfo _instance;

    public UILabel LabelName;
    public UILabel LabelDesc;
    public UISprite SpriteIcon;
    public UILabel LabelPrice;
    public UISprite SpritePriceIcon;
    public UIButton btnBuy;
    public UIButton btnBack;
    public GameObject BackDark;
    public UILabel uigold;

    /// <summary>
    /// Shop row stored by InitItem and read by ConfirmBuy, so InitItem has to run before a purchase
    /// is confirmed.
    /// </summary>
    UNetPkg.ShopTemplate template;

    public override string GetUIName()
    {
        return UIName;
    }

    public static UIItemInfo GetSingleton()
    {
        return _instance;
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
        EventDelegate.Add(btnBack.onClick, OnClickClose);
        EventDelegate.Add(btnBuy.onClick, OnClickBuy);
        // A tap on the dark backdrop closes the panel, the same as the back button.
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

    public void InitItem(UNetPkg.ShopTemplate shop)
    {
        template = shop;
        UNetPkg.ItemTemplate item = ProxyManager.itemProxy.GetTemplateById(shop.Itemsid);
        if (item != null)
        {
            // The item template's Name and Description hold text ids written as digits; int.Parse
            // throws on any other text.
            LabelName.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(item.Name));
            LabelDesc.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(item.Description));
            SpriteIcon.spriteName = item.Icon;
        }

        // Discount is a percentage of the price, 100 meaning full price.
        int discount = ProxyManager.playerDataProxy.GetFinalDiscountByItemId(shop.Itemsid);
        // Example: price 99 at discount 85 gives 99 × 0.85 = 84.15, which the int cast truncates
        // to 84.
        LabelPrice.text = ((int)(shop.Price * (discount / 100.0f))).ToString();
        SpritePriceIcon.spriteName = (shop.Coin == 1 ? "icon_gold" : "icon_hard_currency");
    }

    void OnClickBuy()
    {
        // OpenUI returns false when the dialog has no view or is already open; then no sound plays
        // and no question is set. On true it has already activated the dialog, so the dialog's
        // Awake has set the singleton used on the next line.
        if (UIPanelManager.Instance.OpenUI(UISecondConfirm.UIName))
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
            UISecondConfirm.GetSingleton().Show(TEXT_DEFINES.ID.describe_buy_item, ConfirmBuy);
        }
    }

    public void ConfirmBuy()
    {
        ProxyManager.shopGameDataProxy.Buy(template, 1, PAYMENT_TYPE.COIN);
        UIPanelManager.Instance.CloseUI(UIName);
    }

    void OnClickClose()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }

    void OnClickBack(GameObject obj)
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }

    public void UpdateCost()
    {
        uigold.text = ProxyManager.playerDataProxy.mPlayer.gold.ToString();
    }
}
