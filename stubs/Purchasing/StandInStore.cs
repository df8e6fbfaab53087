// Stands in for the app store behind Unity IAP (namespace Stores). Every purchase answers unpaid
// (OnPurchaseFailed with PaymentDeclined) and nothing is owned. The only way to approve one is a test
// calling StandInStore.ApproveNext(productId) itself: the next purchase of that product then goes to
// the listener's ProcessPurchase, with a transaction id and receipt (the product and the purchase time, in
// Unix milliseconds) only while that call runs. Only a test's StandInStore.ReportOwned(productId) makes the
// store report a product owned (with its transaction id and receipt) from its next start on.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Stores
{
    public class StandInStore : IStoreController, IExtensionProvider
    {
        static readonly List<string> approved = new List<string>();
        static int transactions;

        readonly IStoreListener listener;
        public ProductCollection products { get; private set; }

        // Test-only: approves the next purchase of this product id (as the game registered it).
        public static void ApproveNext(string productId)
        {
            approved.Add(productId);
        }

        // The account's products, kept beside the save as a store keeps them over a restart.
        static string OwnedPath
        {
            get { return Path.Combine(Application.persistentDataPath, "StandInStore.owned"); }
        }

        // Test-only: the store reports this product id owned when it next starts.
        public static void ReportOwned(string productId)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.AppendAllText(OwnedPath, productId + "\n");
        }

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            List<string> owned = new List<string>(File.Exists(OwnedPath) ? File.ReadAllLines(OwnedPath) : new string[0]);
            Product[] all = new Product[definitions.Count];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = new Product(definitions[i]);
                if (owned.Contains(definitions[i].id))
                {
                    Receipt(all[i], "owned-" + definitions[i].id);
                }
            }
            products = new ProductCollection(all);
        }

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                Debug.Log("Store: unknown product " + productId);
                listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            InitiatePurchase(product);
        }

        public void InitiatePurchase(Product product)
        {
            string id = product.definition.id;
            if (!approved.Remove(id))
            {
                Debug.Log("Store: purchase of " + id + " not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            Debug.Log("Store: purchase of " + id + " approved by the test");
            transactions++;
            Receipt(product, "stand-in-" + transactions);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
            product.transactionID = null;
            product.receipt = null;
        }

        // A transaction and its receipt: the product and the purchase time, in Unix milliseconds.
        static void Receipt(Product product, string transactionID)
        {
            product.transactionID = transactionID;
            product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + transactionID + "\",\"ProductId\":\"" + product.definition.id
                + "\",\"PurchaseTime\":" + System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "}";
        }

        public void ConfirmPendingPurchase(Product product)
        {
        }
    }
}
