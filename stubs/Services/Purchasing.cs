// Stands in for Unity IAP (UnityEngine.Purchasing): a store whose products are those the game asks for that the
// catalog file store_catalog.json (beside this assembly) holds, with its titles, descriptions and prices. Nothing is
// paid here: every purchase is declined (PaymentDeclined) unless TestStore.ApproveNextPurchase() was called since
// the last purchase, and then it goes to ProcessPurchase. Answers come at once, inside the call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition
    {
        internal ProductDefinition(string id) { this.id = id; }

        public string id { get; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(string title, string description, string price)
        {
            localizedTitle = title;
            localizedDescription = description;
            localizedPriceString = price;
        }

        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string localizedPriceString { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }

        public Product[] all { get; }

        public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }

        public Product purchasedProduct { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    /// <summary>
    /// Empty in this stub, unlike Unity IAP, where IExtensionProvider offers
    /// GetExtension&lt;T&gt;() for store-specific extensions.
    /// </summary>
    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder() { }

        /// <summary>
        /// The module argument is ignored in this stub, unlike Unity IAP, which builds the
        /// configuration from the module's stores.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The type is dropped, so a ProductDefinition here carries no type, unlike Unity IAP,
        /// where definition.type keeps it.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Dictionary<string, ProductMetadata> catalog = ReadCatalog();
            List<Product> found = new List<Product>();
            foreach (ProductDefinition definition in builder.products)
                if (catalog.TryGetValue(definition.id, out ProductMetadata metadata)) found.Add(new Product(definition, metadata));
            Console.Out.WriteLine("UnityPurchasing.Initialize products=" + string.Join(",", found.ConvertAll(p => p.definition.id)));
            if (found.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else
            {
                StoreController store = new StoreController(listener, new ProductCollection(found.ToArray()));
                listener.OnInitialized(store, store);
            }
        }

        // {"products": [{"id", "title", "description", "price"}, ...]}; a missing file is an empty store.
        static Dictionary<string, ProductMetadata> ReadCatalog()
        {
            Dictionary<string, ProductMetadata> catalog = new Dictionary<string, ProductMetadata>();
            string path = Path.Combine(Path.GetDirectoryName(typeof(UnityPurchasing).Assembly.Location) ?? "", "store_catalog.json");
            if (!File.Exists(path)) path = Path.Combine(AppContext.BaseDirectory, "store_catalog.json");
            if (!File.Exists(path)) return catalog;
            JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path), options))
                foreach (JsonElement item in document.RootElement.GetProperty("products").EnumerateArray())
                    catalog[item.GetProperty("id").GetString()] = new ProductMetadata(item.GetProperty("title").GetString(),
                        item.GetProperty("description").GetString(), item.GetProperty("price").GetString());
            return catalog;
        }
    }

    // Only tests call it: it pays for the next purchase.
    public static class TestStore
    {
        internal static bool approved;

        public static void ApproveNextPurchase() { approved = true; }
    }

    class StoreController : IStoreController, IExtensionProvider
    {
        readonly IStoreListener listener;

        internal StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                Console.Out.WriteLine("Store.InitiatePurchase id=" + productId + " unavailable");
                listener.OnPurchaseFailed(new Product(new ProductDefinition(productId), new ProductMetadata("", "", "")),
                    PurchaseFailureReason.ProductUnavailable);
                return;
            }
            bool paid = TestStore.approved;
            TestStore.approved = false;
            Console.Out.WriteLine("Store.InitiatePurchase id=" + productId + (paid ? " paid" : " declined"));
            // ProcessPurchase's result is ignored, so returning Pending changes nothing here;
            // Unity IAP keeps a Pending purchase open until ConfirmPendingPurchase, which this
            // stub's IStoreController lacks.
            if (paid) listener.ProcessPurchase(new PurchaseEventArgs(product));
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
