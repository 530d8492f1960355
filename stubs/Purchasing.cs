// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: products, prices and
// payouts come from the store catalog in Resources. It answers unpaid: no purchase completes and
// no receipt exists, unless a test's own call marks a product paid (MarkPaid).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public class PayoutDefinition
    {
        public string subtype;
        public double quantity;
        public string data;
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
        public List<PayoutDefinition> payouts = new List<PayoutDefinition>();
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string isoCurrencyCode;
        public string localizedTitle;
    }

    public class Product
    {
        public ProductDefinition definition = new ProductDefinition();
        public ProductMetadata metadata = new ProductMetadata();
        public string receipt;
        public bool hasReceipt { get { return receipt != null; } }
    }

    public class IAPButton : Behaviour
    {
        public string productId;
        public Action<Product> onPurchaseComplete;
        public Action<Product> onPurchaseFailed;

        public void SetData(string id) { productId = id; }

        /// The button's click: asks the store for the product.
        public void Purchase() { CodelessIAPStoreListener.Instance.InitiatePurchase(this); }
    }

    public class CodelessIAPStoreListener
    {
        static CodelessIAPStoreListener instance;
        readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
        readonly HashSet<string> paid = new HashSet<string>();

        public static CodelessIAPStoreListener Instance { get { return instance ??= new CodelessIAPStoreListener(); } }
        /// <summary>
        /// Here it turns true once the catalog file yields a product and stays false without one;
        /// in Unity it turns true only after the store finishes initializing.
        /// </summary>
        public static bool initializationComplete { get { return Instance.products.Count > 0; } }

        CodelessIAPStoreListener()
        {
            var file = Path.Combine(Resources.folder, "IAPProductCatalog.json");
            if (!File.Exists(file)) return;
            foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("products").EnumerateArray())
            {
                var product = new Product();
                product.definition.id = p.GetProperty("id").GetString();
                product.definition.type = Enum.Parse<ProductType>(p.GetProperty("type").GetString());
                product.metadata.localizedPrice = p.GetProperty("price").GetDecimal();
                product.metadata.isoCurrencyCode = p.GetProperty("currency").GetString();
                product.metadata.localizedTitle = p.GetProperty("title").GetString();
                foreach (var payout in p.GetProperty("payouts").EnumerateArray())
                    product.definition.payouts.Add(new PayoutDefinition
                    {
                        subtype = payout.GetProperty("subtype").GetString(),
                        quantity = payout.GetProperty("quantity").GetDouble(),
                        data = payout.GetProperty("data").GetString()
                    });
                products[product.definition.id] = product;
            }
        }

        /// Forgets the store's state (a fresh player).
        public static void Reset() { instance = null; }

        /// Marks the next purchase of a product paid; only a test calls it.
        public void MarkPaid(string productId) { paid.Add(productId); }

        public Product GetProduct(string id) { products.TryGetValue(id, out var p); return p; }
        public string GetDollarPrice(string id) { var p = GetProduct(id); return p == null ? "" : "$" + p.metadata.localizedPrice; }
        public string GetDollarPrice100Times(string id) { var p = GetProduct(id); return p == null ? "0" : ((int)(p.metadata.localizedPrice * 100)).ToString(); }

        internal void InitiatePurchase(IAPButton button)
        {
            var product = GetProduct(button.productId);
            if (product == null || !paid.Remove(button.productId))
            {
                Debug.Log("[store] purchase of " + button.productId + " failed: not paid");
                if (product != null) button.onPurchaseFailed?.Invoke(product);
                return;
            }
            // The receipt is a short made-up string here, while Unity gives a JSON document
            // holding the store, transaction ID and payload.
            product.receipt = "receipt-" + product.definition.id + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Debug.Log("[store] purchase of " + button.productId + " complete");
            button.onPurchaseComplete?.Invoke(product);
        }
    }
}
