using System;
using UnityEngine.Purchasing;

/// <summary>
/// Store-side helpers for payments: the store's localized price of a product and order ids.
/// </summary>
public class PaymentManager
{
    private static PaymentManager _instance;

    public static PaymentManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new PaymentManager();
        }
        return _instance;
    }

    /// <summary>
    /// The price string the store gave for the product, or an empty string when the store is not
    /// initialized, does not know the product or gave no price.
    /// </summary>
    public string GetProductPrice(string productIdentifier)
    {
        if (string.IsNullOrEmpty(productIdentifier) || IAPManager.Instance == null)
        {
            return string.Empty;
        }

        Product product = IAPManager.Instance.GetPorductInfo(productIdentifier.ToLower());
        if (product == null || product.metadata == null || string.IsNullOrEmpty(product.metadata.localizedPriceString))
        {
            return string.Empty;
        }
        return product.metadata.localizedPriceString;
    }

    public string CreateUniqueOrderId()
    {
        return DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N");
    }
}
