/*
 * Grants VIP permission when any subscription row in the shop table has a store product that holds
 * a receipt. One instance is created lazily and shared by all callers.
 */
using UnityEngine.Purchasing;

/// <summary>
/// VIP permission from the store's receipts: a subscription product (shop PropId 2) that has a
/// receipt.
/// </summary>
public class SubscriptionManager
{
    private static SubscriptionManager _instance;

    public static SubscriptionManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new SubscriptionManager();
        }
        return _instance;
    }

    public bool IsHasVIPPermission()
    {
        // Without the store manager no receipt can be checked, so permission is denied.
        if (IAPManager.Instance == null)
        {
            return false;
        }

        // PropId is compared as text, so the enum's number is turned into a string once before the
        // loop.
        string subscription = ((int)ProductType.Subscription).ToString();
        for (int i = 0; i < ProxyManager.shopDataProxy.mData.Count; i++)
        {
            UNetPkg.ShopTemplate template = ProxyManager.shopDataProxy.mData[i];
            if (template.PropId != subscription)
            {
                continue;
            }
            // The identifier is lowercased, as CompleteTranslation does when it looks products up.
            Product product = IAPManager.Instance.GetPorductInfo(template.ProductIdentifier.ToLower());
            if (product != null && product.hasReceipt)
            {
                return true;
            }
        }
        return false;
    }
}
