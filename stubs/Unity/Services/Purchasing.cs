// Stand-in for the Unity engine (UnityEngine.Purchasing, the Unity IAP billing service). It answers unpaid:
// initialization succeeds with the products asked for (no store metadata: empty price strings, price 0), but a
// purchase never completes: InitiatePurchase reports OnPurchaseFailed(PurchasingUnavailable) and ProcessPurchase
// is never called. The one exception is StandInStore.CompletePurchaseForTest, which only a test calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum FakeStoreUIMode
    {
        Default,
        StandardUser
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance() => _instance;

        /// <summary>
        /// The mode is only stored in this stub; nothing reads it, so no fake-store dialog is ever
        /// shown.
        /// </summary>
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> _products = new List<ProductDefinition>();

        ConfigurationBuilder()
        {
        }

        /// <summary>
        /// The modules are ignored in this stub, whereas Unity builds the store configuration from
        /// them; here the builder only collects the products added.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            _products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }

        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(string title)
        {
            localizedTitle = title;
        }

        public string localizedPriceString => "";
        public string localizedTitle { get; }
        public string localizedDescription => "";
        public string isoCurrencyCode => "";
        public decimal localizedPrice => 0m;
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.id);
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Every product reads as purchasable in this stub, whereas Unity reports a product the
        /// store did not return as unavailable.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product[] all { get; }

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        // Initialization answers at once, with every product the builder was given.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder._products.Select(d => new Product(d)).ToArray());
            StandInStore.Current = store;
            listener.OnInitialized(store, store);
        }
    }

    // The store behind the stand-in: it sells nothing.
    public sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static readonly Dictionary<string, string> _testReceipts = new Dictionary<string, string>();
        static int _nextTransaction;

        readonly IStoreListener _listener;

        internal StandInStore(IStoreListener listener, Product[] products)
        {
            _listener = listener;
            this.products = new ProductCollection(products);
        }

        internal static StandInStore Current { get; set; }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product) => _listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);

        public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;

        // Nothing was ever bought, and the store cannot be reached to say so.
        public void RestoreTransactions(Action<bool> callback) => callback?.Invoke(false);

        // TEST ONLY: completes a purchase of the product through the last initialized listener's ProcessPurchase,
        // with a receipt that Security.CrossPlatformValidator accepts. Nothing else in the stand-in calls this.
        public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
        {
            StandInStore store = Current ?? throw new InvalidOperationException("UnityPurchasing.Initialize was not called.");
            Product product = store.products.WithID(productId) ?? throw new ArgumentException("Unknown product " + productId);
            product.receipt = "stand-in-test-receipt:" + productId + ":" + ++_nextTransaction;
            _testReceipts[product.receipt] = productId;
            return store._listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        // The product id of a receipt issued by CompletePurchaseForTest; null for any other receipt.
        internal static string TestReceiptProduct(string receipt) =>
            receipt != null && _testReceipts.TryGetValue(receipt, out string productId) ? productId : null;
    }
}
