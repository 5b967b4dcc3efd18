using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using System;

//http://docs.unity3d.com/Manual/UnityIAPSettingUp.html
public class StoreMap
{

    public StoreMap() { }

    [Serializable]
    public class StoreEntry
    {

        public string name;
        public string id;
        public bool isDifferent;
        public string id_ios;
        public string id_android;
        // Unity IAP's generic product type..
        public ProductType type;
        public float price;
		
        public UnityEvent purchaseEvent;

    }
}

public class StoreManager : MonoBehaviour, IStoreListener
{


    public StoreMap.StoreEntry[] purchases;

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public static StoreManager instance;

    public UnityEvent showHalfShutter, hideHalfShutter;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Add stores.
        for (int i = 0; i < purchases.Length; i++)
        {

            if (purchases[i].isDifferent)
                purchases[i].id = purchases[i].id_android;
            builder.AddProduct(purchases[i].id, purchases[i].type);
        }


        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy(string name)
    {

        string id = string.Empty;
        foreach (StoreMap.StoreEntry i in purchases)
        {
            if (i.name == name)
            {
                id = i.id;
                break;
            }
        }
        BuyProductID(id);

    }


    void BuyProductID(string productId)
    {
        showHalfShutter.Invoke();
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                StartCoroutine(HideProgressShutter());
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            StartCoroutine(HideProgressShutter());
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        showHalfShutter.Invoke();
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            StartCoroutine(HideProgressShutter());
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                StartCoroutine(HideProgressShutter());
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            StartCoroutine(HideProgressShutter());
        }
    }

    IEnumerator HideProgressShutter()
    {
        yield return new WaitForSeconds(1f);
        hideHalfShutter.Invoke();
    }

    // 
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("Purchasing OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {

        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        // ... add coins to account

        string productName = string.Empty;

        int j = 0;

        for (int i = 0; i < purchases.Length; i++)
        {
            if (String.Equals(args.purchasedProduct.definition.id, purchases[i].id, StringComparison.Ordinal))
            {
                productName = purchases[i].name;
                j = i;
                break;
            }
        }
        if (productName != string.Empty)
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            //Here events that user says that is made, premium, and update the informacion.
            purchases[j].purchaseEvent.Invoke();
            StartCoroutine(HideProgressShutter());


        }
        // Or ... an unknown product has been purchased by this user. Fill in additional products here....
        else
        {
            StartCoroutine(HideProgressShutter());
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        StartCoroutine(HideProgressShutter());
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
