// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that is not rebuilt: only
// what reading a price needs. The store answers at once with the prices of the catalog that the
// host fills; a product not in it has an empty price. Nothing is ever bought.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

        public Product WithID(string id) => products.TryGetValue(id, out Product p) ? p : null;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
    }

    public static class UnityPurchasing
    {
        /// <summary>Product id to localized price, filled by the host.</summary>
        public static readonly Dictionary<string, string> catalog = new Dictionary<string, string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store();
            foreach (string id in builder.ids)
                store.products.products[id] = new Product { metadata = new ProductMetadata { localizedPriceString = catalog.TryGetValue(id, out string price) ? price : "" } };
            listener.OnInitialized(store);
        }

        class Store : IStoreController
        {
            public ProductCollection products { get; } = new ProductCollection();
        }
    }
}
