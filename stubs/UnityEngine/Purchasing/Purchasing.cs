// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initialises at once with the products added
// through ConfigurationBuilder and answers every purchase unpaid (OnPurchaseFailed, PaymentDeclined), as a
// store that takes no payment would. Only a test may make purchases succeed, through StandardPurchasingModule.testPaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing {
    public enum ProductType { Consumable = 0, NonConsumable = 1, Subscription = 2 }
    public enum AndroidStore { NotSpecified = 0, GooglePlay = 1 }
    public enum InitializationFailureReason { PurchasingUnavailable = 0, NoProductsAvailable = 1, AppNotKnown = 2 }
    public enum PurchaseProcessingResult { Complete = 0, Pending = 1 }
    public enum PurchaseFailureReason {
        PurchasingUnavailable = 0, ExistingPurchasePending = 1, ProductUnavailable = 2, SignatureInvalid = 3,
        PaymentDeclined = 5, DuplicateTransaction = 6, Unknown = 7
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule {
        static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();
        /// <summary>For tests only: when true, a purchase is paid and reaches ProcessPurchase. Default unpaid.</summary>
        public static bool testPaid;

        public static StandardPurchasingModule Instance() { return s_Instance; }
        // A desktop player has no Android store.
        public AndroidStore androidStore { get { return AndroidStore.NotSpecified; } }
    }

    public interface IStoreConfiguration { }
    public interface IAppleConfiguration : IStoreConfiguration {
        string appReceipt { get; }
        bool canMakePayments { get; }
    }

    class StoreConfiguration : IAppleConfiguration {
        public string appReceipt { get { return ""; } }
        // Payments are allowed; the store declines each one.
        public bool canMakePayments { get { return true; } }
    }

    public class ConfigurationBuilder {
        readonly StoreConfiguration m_Configuration = new StoreConfiguration();
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public T Configure<T>() where T : IStoreConfiguration { return (T)(object)m_Configuration; }
        public ConfigurationBuilder AddProduct(string id, ProductType type) {
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public class ProductDefinition {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata {
        public string localizedPriceString { get; internal set; } = "";
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
        public string isoCurrencyCode { get; internal set; } = "";
        public decimal localizedPrice { get; internal set; }
    }

    public class Product {
        /// <summary>
        /// The title is the product id, the price strings stay empty and the price stays 0; Unity
        /// IAP fills these from the store's listing.
        /// </summary>
        internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata { localizedTitle = definition.id }; }
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection {
        readonly Product[] m_Products;
        internal ProductCollection(Product[] products) { m_Products = products; }
        public Product[] all { get { return m_Products; } }
        public Product WithID(string id) { return m_Products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IExtensionProvider {
        T GetExtension<T>() where T : IStoreExtension;
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions {
        readonly IStoreListener m_Listener;
        int m_Transactions;

        internal Store(IStoreListener listener, ConfigurationBuilder builder) {
            m_Listener = listener;
            products = new ProductCollection(builder.products.Select(d => new Product(d)).ToArray());
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product, string payload) {
            // With testPaid, each purchase gets an id that counts up per store (test-1, test-2, …)
            // and a JSON receipt. The ProcessPurchase result is ignored, so a Pending answer is
            // never held for ConfirmPendingPurchase, which does nothing here.
            if (!StandardPurchasingModule.testPaid) { m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
            product.transactionID = "test-" + (++m_Transactions);
            product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
            m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public void ConfirmPendingPurchase(Product product) { }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        /// <summary>
        /// Calls back true at once and restores nothing, whereas Unity IAP on Apple stores hands
        /// owned purchases back through ProcessPurchase.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) { callback(true); }
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
    }

    public static class UnityPurchasing {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            Store store = new Store(listener, builder);
            // OnInitialized runs before Initialize returns; in Unity IAP it comes later, once the
            // store answers.
            listener.OnInitialized(store, store);
        }
    }
}
