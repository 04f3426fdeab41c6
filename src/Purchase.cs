/*
 * Wraps Unity IAP. Start registers ten consumable packs and initializes the store, and the Buy
 * methods request a purchase by product id. The store later calls ProcessPurchase, which maps each
 * id to a FinishBuyIap pack index on IapPanel and sends a per-pack counter to TrackingForm. The
 * controller and extension provider are kept in static fields, and IsInitialized checks their
 * presence. Until OnInitialized has run, buying and restoring only log, and price lookups return
 * null.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;


public class Purchase : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These ids are matched exactly (ordinal) in ProcessPurchase and must equal the product ids
    /// configured in the store.
    /// </summary>
    public static string kProductIDSubscription="subscription";
    public static string gold_pack1 = "gold_pack1";
    public static string gold_pack2 = "gold_pack2";
    public static string gold_pack3 = "gold_pack3";
    public static string gold_pack4 = "gold_pack4";
    public static string gold_pack5 = "gold_pack5";
    public static string diamond_pack1 = "diamond_pack1";
    public static string diamond_pack2 = "diamond_pack2";
    public static string diamond_pack3 = "diamond_pack3";
    public static string diamond_pack4 = "diamond_pack4";
    public static string diamond_pack5 = "diamond_pack5";

    /// <summary>
    /// Static, so they are shared by every Purchase instance and outlive any single one.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Assigned in Awake; IapPanel calls the Buy methods through this.
    /// </summary>
    public static Purchase instance { get; set; }
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Checks the static controller rather than instance state, so a second Purchase object
        // does not initialize again.
        if (m_StoreController == null)
        {
            InitializePurchasing();

        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Only the ten gold and diamond packs are registered, all as consumables, so each can be
        // bought repeatedly.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(gold_pack1, ProductType.Consumable);
        builder.AddProduct(gold_pack2, ProductType.Consumable);
        builder.AddProduct(gold_pack3, ProductType.Consumable);
        builder.AddProduct(gold_pack4, ProductType.Consumable);
        builder.AddProduct(gold_pack5, ProductType.Consumable);
        builder.AddProduct(diamond_pack1, ProductType.Consumable);
        builder.AddProduct(diamond_pack2, ProductType.Consumable);
        builder.AddProduct(diamond_pack3, ProductType.Consumable);
        builder.AddProduct(diamond_pack4, ProductType.Consumable);
        builder.AddProduct(diamond_pack5, ProductType.Consumable);

        // Initialization is asynchronous; the result arrives in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Both references are set together in OnInitialized, so either being null means the store
        // is not ready.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyGold_pack1()
    {
        
        BuyProductID(gold_pack1);
    }
    public void BuyGold_pack2()
    {
        BuyProductID(gold_pack2);
    }
    public void BuyGold_pack3()
    {
        BuyProductID(gold_pack3);
    }
    public void BuyGold_pack4()
    {

        BuyProductID(gold_pack4);
    }
    public void BuyGold_pack5()
    {
        BuyProductID(gold_pack5);
    }
    public void BuyDiamond_pack1()
    {
        BuyProductID(diamond_pack1);
    }
    public void BuyDiamond_pack2()
    {
        BuyProductID(diamond_pack2);
    }
    public void BuyDiamond_pack3()
    {
        BuyProductID(diamond_pack3);
    }
    public void BuyDiamond_pack4()
    {

        BuyProductID(diamond_pack4);
    }
    public void BuyDiamond_pack5()
    {
        BuyProductID(diamond_pack5);
    }

    public void BuyNonConsumable()
    {
    }

    /// <summary>
    /// Requests the subscription id through the same path as the packs.
    /// </summary>
    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }

    /// <summary>
    /// Starts an asynchronous purchase only when the store is ready and the id names a product that
    /// is available; otherwise it only logs. The outcome arrives later in ProcessPurchase or
    /// OnPurchaseFailed.
    /// </summary>
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {

            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Restoring is attempted only on iOS and macOS players, through the Apple extension. The
    /// callback only logs, and any restored purchases arrive through ProcessPurchase.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Called by Unity IAP after UnityPurchasing.Initialize succeeds; storing these two references
    /// is what makes IsInitialized return true.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Gold packs 1 to 5 map to FinishBuyIap indexes 0 to 4, and diamond packs 1 to 5 map to 5 to
    /// 9, so this order must match the switch in IapPanel. For each pack, the matching TrackingForm
    /// counter is read, pre-incremented and stored, and that new count is sent with IapPurchase.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (String.Equals(args.purchasedProduct.definition.id, gold_pack1, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(0);
            //Track API
            int t= TrackingForm.instance.GoldPakage1;
            TrackingForm.instance.GoldPakage1=++t;
            // The argument is the already incremented count, for example 2 after a counter of 1;
            // the trailing ++ only changes the local copy after the call.
            TrackingForm.instance.IapPurchase("gold_pakage1", t++);
        }        
        else if (String.Equals(args.purchasedProduct.definition.id, gold_pack2, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(1);
            //Track API
            int t = TrackingForm.instance.GoldPakage2;
            TrackingForm.instance.GoldPakage2 = ++t;
            TrackingForm.instance.IapPurchase("gold_pakage2", t++);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, gold_pack3, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(2);
            //Track API
            int t = TrackingForm.instance.GoldPakage3;
            TrackingForm.instance.GoldPakage3 = ++t;
            TrackingForm.instance.IapPurchase("gold_pakage3", t++);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, gold_pack4, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(3);
            //Track API
            int t = TrackingForm.instance.GoldPakage4;
            TrackingForm.instance.GoldPakage4 = ++t;
            TrackingForm.instance.IapPurchase("gold_pakage4", t++);
        }        
        else if (String.Equals(args.purchasedProduct.definition.id, gold_pack5, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(4);
            //Track API
            int t = TrackingForm.instance.GoldPakage5;
            TrackingForm.instance.GoldPakage5 = ++t;
            TrackingForm.instance.IapPurchase("gold_pakage5", t++);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, diamond_pack1, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(5);
            //Track API
            int t = TrackingForm.instance.DiamondPakage1;
            TrackingForm.instance.DiamondPakage1 = ++t;
            TrackingForm.instance.IapPurchase("diamond_pakage1", t++);
        }        
        else if (String.Equals(args.purchasedProduct.definition.id, diamond_pack2, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(6);
            //Track API
            int t = TrackingForm.instance.DiamondPakage2;
            TrackingForm.instance.DiamondPakage2 = ++t;
            TrackingForm.instance.IapPurchase("diamond_pakage2", t++);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, diamond_pack3, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(7);
            //Track API
            int t = TrackingForm.instance.DiamondPakage3;
            TrackingForm.instance.DiamondPakage3 = ++t;
            TrackingForm.instance.IapPurchase("diamond_pakage3", t++);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, diamond_pack4, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(8);
            //Track API
            int t = TrackingForm.instance.DiamondPakage4;
            TrackingForm.instance.DiamondPakage4 = ++t;
            TrackingForm.instance.IapPurchase("diamond_pakage4", t++);
        }        
        else if (String.Equals(args.purchasedProduct.definition.id, diamond_pack5, StringComparison.Ordinal))
        {
            IapPanel._iap.FinishBuyIap(9);
            //Track API
            int t = TrackingForm.instance.DiamondPakage5;
            TrackingForm.instance.DiamondPakage5 = ++t;
            TrackingForm.instance.IapPurchase("diamond_pakage5", t++);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            // The subscription id is only logged; nothing is credited.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
       
        else 
        {
            // Unknown ids are logged and still completed by the return below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells Unity IAP the purchase is finished and need not be delivered again; it is
        // returned for every product, recognised or not.
        return PurchaseProcessingResult.Complete;

    }
    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific id with the reason; nothing is credited or tracked.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Returns the store's localized price text once the store is initialized, and null before
    /// that.
    /// </summary>
    public string GetProductLocalizePrice(string productID)
    {
        string price = string.Empty;
        if (IsInitialized())
        {
            price = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
        }
        else
        {
            price = null;
        }
        return price;
    }
    
}
