using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Persistent singleton that sets up Unity IAP with the three coin packs, the non-consumable and
/// the subscription, and receives the store callbacks through IStoreListener.
/// </summary>
public class InAppManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static so the controller outlives scene loads and duplicate instances. Start checks it so
    /// the store is initialized only once per run.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string kProductIDConsumable_15000_Coins = "iap_15000_coins";
    public static string kProductIDConsumable_45000_Coins = "iap_45000_coins";
    public static string kProductIDConsumable_95000_Coins = "iap_95000_coins";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    public static InAppManager instance;

    void Awake()
    {
        // The first instance persists across scenes. When a later scene brings another
        // InAppManager, the count exceeds one and the newcomer destroys itself.
        DontDestroyOnLoad(gameObject);

        if (FindObjectsOfType<InAppManager>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        // Only the first surviving instance is published, so the reference is never overwritten by
        // a duplicate.
        if (!instance)
        {
            instance = this;
        }
    }

    void Start()
    {
        // A controller left by an earlier instance means initialization already succeeded.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Guard against a second Initialize call once both store references exist.
        if (IsInitialized())
        {
            return;
        }

        // The three coin packs, the non-consumable and the subscription, which has its own id in
        // each store.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDConsumable_15000_Coins, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumable_45000_Coins, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumable_95000_Coins, ProductType.Consumable);
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
            { kProductNameAppleSubscription, AppleAppStore.Name },
            { kProductNameGooglePlaySubscription, GooglePlay.Name },
        });

        // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed. Until
        // then IsInitialized is false and purchase or restore calls only log.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are assigned together in OnInitialized, so either null means not ready.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable(int coins)
    {
        // Only 15000, 45000 and 95000 map to products. Any other amount matches no case and does
        // nothing.
        switch (coins)
        {
            // Buy the consumable product using its general identifier. Expect a response either
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            case 15000: BuyProductID(kProductIDConsumable_15000_Coins); break;

            case 45000: BuyProductID(kProductIDConsumable_45000_Coins); break;

            case 95000: BuyProductID(kProductIDConsumable_95000_Coins); break;
        }
    }

    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        // Buy the subscription product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDSubscription);
    }

    private void BuyProductID(string productId)
    {
        // A call made before OnInitialized is logged and dropped; it is not queued or retried.
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        } 
    }
    /// <summary>
    /// Restoring is only attempted on Apple platforms; elsewhere it only logs. Restored
    /// transactions arrive through ProcessPurchase, not through the callback below.
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    /// <summary>
    /// Called by Unity IAP once initialization succeeds. Setting both fields makes IsInitialized
    /// true.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// On failure both references stay null, so later buys and restores log "Not initialized", and
    /// InitializePurchasing may run again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Ids are matched with ordinal comparison, so case and every character must equal the store
    /// id. Every path returns Complete, which tells the store the purchase is finished and it will
    /// not be delivered again at next launch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_15000_Coins, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            GAME.instance.user.coins += 15000;
            GAME.instance.SaveUser();
        }
        // A consumable product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_45000_Coins, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            GAME.instance.user.coins += 45000;
            GAME.instance.SaveUser();
        }
        // A consumable product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_95000_Coins, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            GAME.instance.user.coins += 95000;
            GAME.instance.SaveUser();
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a subscription product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// The store-specific id is logged here and may differ from the general id used to buy.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
