using UnityEngine;
using UnityEngine.Purchasing;
using UNetPkg;

/// <summary>
/// Buying from the shop: charges a row's price (or takes a store purchase already paid) and hands
/// out what the row sells. A store purchase reaches it only through CompleteTranslation, which
/// IAPManager.ProcessPurchase calls after the store approved it.
/// </summary>
public class ShopGameDataProxy
{
    public ShopGameDataProxy()
    {
    }

    /// <summary>
    /// COIN charges Price (after the item's discount) times count, in gold when Coin is 1 and in
    /// money otherwise; nothing is given when the charge fails. An owned hero is refused before any
    /// charge.
    /// </summary>
    public bool Buy(ShopTemplate template, int count, PAYMENT_TYPE type)
    {
        if (template == null || count <= 0)
        {
            return false;
        }

        if ((ShopitemType)template.Type == ShopitemType.Hero && ProxyManager.heroGameDataProxy.Exist(template.Itemsid, true))
        {
            ProxyManager.heroGameDataProxy.ShowHeroExistTip();
            return false;
        }

        if (type == PAYMENT_TYPE.COIN)
        {
            int discount = ProxyManager.playerDataProxy.GetFinalDiscountByItemId(template.Itemsid);
            int cost = (int)(template.Price * (discount / 100.0f)) * count;
            PriceType priceType = (template.Coin == 1) ? PriceType.Gold : PriceType.Money;
            if (!ProcessCost(priceType, cost, "Shop"))
            {
                return false;
            }
        }

        Deliver(template, count);
        Utility.SaveData();
        return true;
    }

    /// <summary>
    /// Grants the row a store purchase paid for; sku is the product identifier in any case.
    /// </summary>
    public void CompleteTranslation(string sku)
    {
        ShopTemplate template = ProxyManager.shopDataProxy.GetTemplateBySku(sku.ToLower());
        if (template == null)
        {
            Debug.Log("CompleteTranslation: no shop row for " + sku);
            return;
        }

        Debug.Log("CompleteTranslation:" + sku);
        // A subscription (PropId 2): its Itemsid is the VIP type; the receipt is kept for the VIP check.
        if (template.PropId == ((int)ProductType.Subscription).ToString())
        {
            PlayerDataPrefs.GetSingleton().GetPlayerData().VIPReceipts.Add(IAPManager.Instance.GetPorductInfo(sku.ToLower()).receipt);
            ProxyManager.playerDataProxy.ActiviteVIPSubscription(template.Itemsid);
            return;
        }
        Buy(template, 1, PAYMENT_TYPE.CURRENCY);
    }

    /// <summary>
    /// Gives back a hero the store says is owned; an owned hero is left as it is (no refund).
    /// </summary>
    public void RestoreNewHeroById(int heroId, PAYMENT_TYPE type)
    {
        if (ProxyManager.heroGameDataProxy.Exist(heroId, true))
        {
            return;
        }

        ProxyManager.heroGameDataProxy.AddHero(heroId, true, false);
        Utility.SaveData();
    }

    /// <summary>
    /// Lends the hero for the trial time of TRAIL_HERO_CONFIG, in seconds; refused when the hero is
    /// owned.
    /// </summary>
    public void AddNewHeroByTrail(int heroId)
    {
        if (!ProxyManager.heroGameDataProxy.AddHeroByTrail(heroId))
        {
            ProxyManager.heroGameDataProxy.ShowHeroExistTip();
            return;
        }

        PlayerData player = PlayerDataPrefs.GetSingleton().GetPlayerData();
        long duration = long.Parse(ProxyManager.dataConfigProxy.GetDataConfigByID(DATA_CONFIG_DEFINES.ID.TRAIL_HERO_CONFIG));
        player.TrailHero = true;
        player.TrailHeroDuration = Utility.GetCurrentLocalTime() + duration;
        Utility.SaveData();

        ShowNewHero(heroId);
    }

    /// <summary>
    /// Charges the cost; reason names the spending for the log.
    /// </summary>
    public bool ProcessCost(PriceType type, int cost, string reason)
    {
        bool paid = ProxyManager.playerDataProxy.ProcessCost(type, cost, true);
        if (paid)
        {
            Debug.Log("ProcessCost:" + type + "," + cost + "," + reason);
        }
        return paid;
    }

    /// <summary>
    /// The confirm of a new hero: data is the hero id; the hero becomes the main hero.
    /// </summary>
    public void SetUpNewHeroDirectly(object data)
    {
        HeroData hero = ProxyManager.heroGameDataProxy.SearchHero((int)data);
        if (hero != null)
        {
            ProxyManager.heroGameDataProxy.SetMainHero(hero);
        }
    }

    void Deliver(ShopTemplate template, int count)
    {
        switch ((ShopitemType)template.Type)
        {
            case ShopitemType.Hero:
                if (ProxyManager.heroGameDataProxy.AddHero(template.Itemsid, true, true))
                {
                    ShowNewHero(template.Itemsid);
                }
                GameAnalyticsManager.GetSingleton().OnShop(GameDefine.KEY_SHOP_HERO, template.Name);
                break;
            case ShopitemType.Item:
                ProxyManager.bagDataProxy.AddItem(template.Itemsid, count);
                MessageDispatcher.PostMessage(RSMessageType.UpdateItemCount);
                FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Buy_Item");
                GameAnalyticsManager.GetSingleton().OnShop(GameDefine.KEY_SHOP_BONUS, template.Name);
                break;
            case ShopitemType.Coin:
                if (template.Itemsid == (int)ShopitemType.Ad_remove)
                {
                    PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds = 1;
                    MessageDispatcher.PostMessage(RSMessageType.NoAdsSoldOut);
                }
                else
                {
                    ProxyManager.playerDataProxy.AddGoldByCurrency(template.Price * count);
                }
                GameAnalyticsManager.GetSingleton().OnShop(GameDefine.KEY_SHOP_COIN, template.Name);
                break;
            case ShopitemType.Gift:
                // A gift row's Itemsid is the gift bag id.
                GiftData gift = ProxyManager.dataConfigDataProxy.GetBuyGiftDataById(template.Itemsid);
                if (gift == null)
                {
                    break;
                }
                if (template.Itemsid == (int)GiftBagType.Newcommer)
                {
                    ProxyManager.playerDataProxy.GotNewcommerGiftBag();
                }
                if (gift.coinCount > 0)
                {
                    ProxyManager.playerDataProxy.AddGoldByCurrency(gift.coinCount);
                }
                if (gift.heroId > 0 && !ProxyManager.heroGameDataProxy.Exist(gift.heroId, true))
                {
                    ProxyManager.heroGameDataProxy.AddHero(gift.heroId, true, true);
                }
                for (int i = 0; i < gift.items.Count; i++)
                {
                    ProxyManager.bagDataProxy.AddItem(gift.items[i].id, gift.items[i].count);
                }
                MessageDispatcher.PostMessage(RSMessageType.UpdateItemCount);
                break;
        }
    }

    void ShowNewHero(int heroId)
    {
        if (UIPanelManager.Instance.OpenUI(UIHeroConfirm.UIName))
        {
            UIHeroConfirm.GetSingleton().SetHeroData(heroId, false, null);
        }
    }
}
