using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A shop tab: clicking it selects its page in UIShop, and Init fills the page's grid with one
/// UIShopItem row per shop row of the tab's type (built once; the rows refresh themselves).
/// </summary>
public class UIShopTabItem : MonoBehaviour
{
    public int mTabId;
    public ShopitemType mType;
    public UIGrid Grid;
    public GameObject Item;

    public List<UIShopItem> ShopItemList = new List<UIShopItem>();

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnClickTab;
        MessageDispatcher.AddObserver(UpdateSoldOut, RSMessageType.NoAdsSoldOut);
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(UpdateSoldOut, RSMessageType.NoAdsSoldOut);
    }

    void OnClickTab(GameObject obj)
    {
        if (UIShop.IsInitialized())
        {
            UIShop.GetSingleton().SelectTab(this);
        }
    }

    public void Init()
    {
        if (ShopItemList.Count == 0)
        {
            for (int i = 0; i < ProxyManager.shopDataProxy.mData.Count; i++)
            {
                UNetPkg.ShopTemplate template = ProxyManager.shopDataProxy.mData[i];
                if (template.Type == (int)mType)
                {
                    CreateItem(template);
                }
            }
            Grid.repositionNow = true;
        }

        UpdateSoldOut();
    }

    /// <summary>
    /// Clones the row template under the grid with a zero offset and unit scale so the grid lays it
    /// out; the row is named after its shop id, the grid's order.
    /// </summary>
    UIShopItem CreateItem(UNetPkg.ShopTemplate template)
    {
        GameObject go = GameObject.Instantiate(Item);
        go.name = template.Id.ToString();
        go.transform.parent = Grid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        UIShopItem item = go.GetComponent<UIShopItem>();
        item.Init(template, mType);
        ShopItemList.Add(item);
        return item;
    }

    /// <summary>
    /// The remove-ads row shows sold out once ads are removed.
    /// </summary>
    public void UpdateSoldOut()
    {
        if (PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds != 1)
        {
            return;
        }
        for (int i = 0; i < ShopItemList.Count; i++)
        {
            if (ShopItemList[i].mtype == ShopitemType.Coin && ShopItemList[i].ItemType == (int)ShopitemType.Ad_remove)
            {
                ShopItemList[i].SoldOut();
            }
        }
    }

    /// <summary>
    /// Enables or greys the ad button of the rows of the given ad type (ItemType).
    /// </summary>
    public void SetAdItemState(bool enable, ShopitemType type)
    {
        for (int i = 0; i < ShopItemList.Count; i++)
        {
            UIShopItem item = ShopItemList[i];
            if (item.ItemType != (int)type)
            {
                continue;
            }
            if (enable)
            {
                item.EnableAd();
                if (item.AdCoinButtonState != null)
                {
                    item.AdCoinButtonState.SetEnable();
                }
            }
            else
            {
                item.DisableAd();
                if (item.AdCoinButtonState != null)
                {
                    item.AdCoinButtonState.SetDisable();
                }
            }
        }
    }
}
