/*
 * Wraps Unity IAP for the shop. InitialPurchasing registers the sellable shop templates as store
 * products and starts asynchronous initialization, after which the store calls OnInitialized or
 * OnInitializeFailed. On success the controller and extensions are kept, pending purchases are
 * confirmed and owned products are recorded. BuyConsumable and GetPorductInfo check that state
 * before they touch the controller. ProcessPurchase credits finished purchases through the shop
 * data proxies and reports them to analytics.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Stores;
using System.Collections.Generic;

public class PurchaseNotify
{
    public const string PurchaseNotInitialize = "PurchaseNotInitialize";
    public const string ProductNotFind = "ProductNotFind";
    public const string PurchaseFail = "PurchaseFail";
}

/// <summary>
/// 应用商店内购
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    IStoreController mController;
    IExtensionProvider mExtension;

    #region singleton
    /// <summary>
    /// Assigned in Start, which also keeps the object alive across scene loads. Instance returns
    /// null until Start has run.
    /// </summary>
    static IAPManager _instance;
    public static IAPManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// Filled in OnInitialized with the ids of products that come back with a transaction id.
    /// Entries are appended without a duplicate check.
    /// </summary>
    public List<string> OwnedProductList = new List<string>();
    public bool bOpenIAP = false;

    // Use this for initialization
    void Start()
    {
        _instance = this;
        DontDestroyOnLoad(this);
    }

    // 初始化应用商店
    public void InitialPurchasing()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //GooglePlayConfiguration
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("GOOGLE_PLAY_PUBLIC_KEY");

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        for (int i=0; i< ProxyManager.shopDataProxy.mData.Count; i++)
        {
            UNetPkg.ShopTemplate temp = ProxyManager.shopDataProxy.mData[i];
            // Templates whose PropId is "-1" are not registered with the store. Any other PropId
            // must parse as an integer, which is cast to Unity's ProductType (0 Consumable, 1
            // NonConsumable, 2 Subscription).
            if (temp.PropId != "-1")
            {
                // Identifiers are lower-cased here, and ProcessPurchase lower-cases the purchased
                // id before its template lookup, so the two stay matched.
                string id = temp.ProductIdentifier.ToLower();
                builder.AddProduct(id, (ProductType)int.Parse(temp.PropId));
            }
        }

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("-------------OnInitialized success----------------:" + controller.products);
        this.mController = controller;
        this.mExtension = extensions;

        // Reads through the static Instance rather than this, so Start must already have run for
        // this call to reach the controller just stored.
        ProductCollection productCollection = Instance.GetProducts();
        for (int i = 0; i < productCollection.all.Length; i++)
        {
            Debug.Log("!!!!!!!!!!!!!! ProductCollection !!!!!!!!!!:" + productCollection.all[i].definition.id + "," + productCollection.all[i].transactionID + ",storeSpecificId:" + productCollection.all[i].definition.storeSpecificId);
            // Every product is confirmed, and a non-empty transaction id marks it as owned, which
            // restores earlier purchases into OwnedProductList.
            mController.ConfirmPendingPurchase(productCollection.all[i]);
            if (productCollection.all[i].transactionID != null && productCollection.all[i].transactionID != string.Empty)
            {
                Debug.Log("已经拥有该商品，恢复购买:" + productCollection.all[i].definition.id);
                OwnedProductList.Add(productCollection.all[i].definition.id);
            }
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("^$$$$$$$$$$$$ PurchaseProcessingResult $$$$$$$$$$:" + args.purchasedProduct.definition.id + "," + args.ToString());

        string id = args.purchasedProduct.definition.id;
        UNetPkg.ShopTemplate template = ProxyManager.shopDataProxy.GetTemplateBySku(id.ToLower());
        // The method returns Complete even when no template matches, so the store treats such a
        // purchase as finished without any credit being given.
        if (template != null)
        {
            ProxyManager.shopGameDataProxy.CompleteTranslation(id);
            UNetPkg.ShopTemplate temp = ProxyManager.shopDataProxy.GetTemplateBySku(id);

            GameAnalyticsManager.GetSingleton().OnEventCurrency("USD", (int)temp.CurrencyPrice, id, args.purchasedProduct.receipt);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("---------------[OnPurchaseFailed]------------" + p.ToString());
    }
    /// <summary>
    /// OnInitialized sets both references together, so either one being null means initialization
    /// has not yet succeeded.
    /// </summary>
    bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return mController != null && mExtension != null;
    }

    // Use this for calling pay purchase.
    public void BuyConsumable(string productSku)
    {
        if (IsInitialized())
        {
            // A product that is missing or not available shows one popup, and a store that is not
            // initialized shows another.
            var product = mController.products.WithID(productSku);

            if (product != null && product.availableToPurchase)
            {
                mController.InitiatePurchase(product);
            }
            else
            {
                Utility.ShowPopMessage(TEXT_DEFINES.ID.GUI_text_334);
            }
        }
        else
        {
            Utility.ShowPopMessage(TEXT_DEFINES.ID.GUI_text_335);
        }
    }

    // Sample new api
    public void OnPurchaseClicked(string productId)
    {
        // There is no initialization check here, so calling this before OnInitialized has set
        // mController throws.
        mController.InitiatePurchase(productId);
    }

    public void OnInitializeFailed(InitializationFailureReason p)
    {
        Debug.Log("---------------[OnInitializeFailed]------------" + p.ToString());
    }

    // Use this for getting product information.
    public Product GetPorductInfo(string productSku)
    {
        if (IsInitialized())
        {
            var product = mController.products.WithID(productSku);
            return product;
        }
        return null;
    }

    /// <summary>
    /// Like OnPurchaseClicked, this reads mController directly and needs initialization to have
    /// completed.
    /// </summary>
    public ProductCollection GetProducts()
    {
        return mController.products;
    }
}
