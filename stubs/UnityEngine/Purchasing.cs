// A stand-in for Unity IAP (UnityEngine.Purchasing), not the real thing: written from the calls the
// game makes. It never pays: initializing succeeds at once with the products the builder was
// given, and every purchase fails at once (PaymentDeclined). Nothing here can make a purchase succeed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { }

    public enum PurchaseFailureReason { PaymentDeclined }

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
    }

    public interface IExtensionProvider { }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public sealed class StandardPurchasingModule
    {
        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    // Store-specific ids of a product: { "id", store name } pairs.
    public sealed class IDs : IEnumerable
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, string store) => ids.Add(new KeyValuePair<string, string>(store, id));

        IEnumerator IEnumerable.GetEnumerator() => ids.GetEnumerator();
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new Product(new ProductDefinition(id)));
            return this;
        }
    }

    public sealed class ProductDefinition
    {
        internal ProductDefinition(string id) { this.id = id; }

        public string id { get; }
    }

    public sealed class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; }
        public bool availableToPurchase => true;
    }

    public sealed class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(List<Product> products) { all = products; }

        // null when no product has that id.
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public sealed class PurchaseEventArgs
    {
        // Public so that a test can hand ProcessPurchase a purchase; the stand-in itself never makes one.
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());

        sealed class StoreController : IStoreController
        {
            readonly IStoreListener listener;

            public StoreController(IStoreListener listener, List<Product> products)
            {
                this.listener = listener;
                this.products = new ProductCollection(new List<Product>(products));
            }

            public ProductCollection products { get; }

            // Never pays.
            public void InitiatePurchase(Product product) =>
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        sealed class ExtensionProvider : IExtensionProvider { }
    }
}
