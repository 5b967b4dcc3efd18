// Stand-in for Unity IAP (UnityEngine.Purchasing): the billing service is not reachable, so
// Initialize answers with the products added to the builder and every purchase is declined.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
        public ProductDefinition(string id, ProductType type) { this.id = storeSpecificId = id; this.type = type; }
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();
        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        /// <summary>
        /// The modules passed in are ignored.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { definitions.Add(new ProductDefinition(id, type)); return this; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener };
            foreach (ProductDefinition d in builder.definitions) store.products.products.Add(new Product(d));
            // The callback runs synchronously inside Initialize, while Unity IAP reports
            // initialization later and asynchronously.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            /// <summary>
            /// This gives null for every extension type, whereas Unity IAP hands back the store's
            /// extension object.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension { return default(T); }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Billing: purchase of '" + product.definition.id + "' declined (no payment)");
                // ProcessPurchase is never called, because every purchase goes to
                // OnPurchaseFailed.
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
