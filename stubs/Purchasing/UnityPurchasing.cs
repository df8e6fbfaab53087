// Stands in for Unity IAP (namespace UnityEngine.Purchasing): the configuration, the listener and
// controller interfaces, products and the result enums, as IAPManager calls them. The store behind it
// is Stores.StandInStore: it initialises with the products added, and answers every purchase unpaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreConfiguration
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            public string publicKey;

            public void SetPublicKey(string key)
            {
                publicKey = key;
            }
        }

        readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            // The module argument is ignored and each call makes a new builder, whereas Unity IAP
            // uses the module to choose the stores the builder configures.
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            // Every type argument gets the one Google Play configuration, so asking for a type it
            // does not implement throws InvalidCastException. Unity IAP returns the configuration
            // registered for the type asked for.
            return (T)(object)googlePlay;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped, so no definition records it, whereas Unity IAP keeps it
            // on the ProductDefinition.
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // The real store answers later; the stand-in answers at once.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Stores.StandInStore store = new Stores.StandInStore(listener, builder.products);
            listener.OnInitialized(store, store);
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        public ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }
    }

    public class ProductMetadata
    {
        // No store to ask: the price string is empty, so callers fall back to their own table price.
        public string localizedPriceString { get; private set; }

        public ProductMetadata()
        {
            localizedPriceString = string.Empty;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
            // This is always true here, whereas in Unity IAP the store decides whether a product
            // can be bought.
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            foreach (Product product in all)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
