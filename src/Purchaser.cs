/*
 * On Awake, registers every configured product id as a consumable and starts store initialization.
 * OnInitialized keeps the controller the store returns. Until that happens, or for an id the store
 * does not know, getPrice returns an empty string; otherwise it returns the product's localized
 * price string.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Initializes the store with the product ids and gives a product's localized price once the store
/// answered.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {
    [SerializeField]
    private string[] productIds;

    private IStoreController storeController;

    void Awake() {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string productId in productIds) {
            builder.AddProduct(productId, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller) {
        storeController = controller;
    }

    public string getPrice(string productId) {
        if (storeController == null) {
            return string.Empty;
        }
        Product product = storeController.products.WithID(productId);
        return product == null ? string.Empty : product.metadata.localizedPriceString;
    }
}
