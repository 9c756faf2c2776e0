/*
 * Registers the non-consumable product no_ad01 with Unity IAP on Start and keeps the controller
 * passed to OnInitialized. OnPurchaseClicked forwards a product id to that controller, so it
 * depends on initialization having succeeded first. Initialization failures are logged, and
 * purchase failures get no handling.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    private IStoreController controller;

    // Use this for initialization
    void Start()
    {
        Debug.Log("elbelix purchaseManager start");
        var module = StandardPurchasingModule.Instance();
        var configurationBuilder = ConfigurationBuilder.Instance(module);
        configurationBuilder.AddProduct("no_ad01", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, configurationBuilder);
    }

    public void OnPurchaseClicked(string productId)
    {
        controller.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("garvotro : purch PASS");
        this.controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("garvotro OnInitializeFailed " + error);
    }

    /// <summary>
    /// Returning Complete tells Unity IAP the transaction is finished, so it is not delivered
    /// again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {

    }
}
