/*
 * Store listener that, in Awake, registers every ShopItem found under Resources/IAP as a product,
 * sets the Google Play public key and starts Unity Purchasing with itself as the listener. After
 * OnInitialized stores the controller in a static field, the static helpers look up products and
 * start purchases. ProcessPurchase and OnPurchaseFailed both clear the in-progress flag and raise
 * onPurchaseEnd, which ShopItem listens on. The object survives scene loads.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Events;

public class UnityIAP : MonoBehaviour, IStoreListener
{
    public string googlePlayKey;

	public static UnityEvent 		onPurchaseEnd				= new UnityEvent ();
	[HideInInspector]
	public static bool				m_PurchaseInProgress;

	/// <summary>
	/// Null until initialization succeeds; GetProducts and GetProductWithId return null until then,
	/// and BuyProduct requires it to be set.
	/// </summary>
	private static IStoreController m_Controller;
	private static IAppleExtensions m_AppleExtensions;

	public void						OnInitialized 				(IStoreController controller, IExtensionProvider extensions)
	{
		m_Controller = controller;
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions> ();

		Debug.Log ("Available items:");
		foreach (var item in controller.products.all)
		{
			if (item.availableToPurchase)
			{
			}
		}
	}

	public PurchaseProcessingResult	ProcessPurchase 			(PurchaseEventArgs e)
	{
		Debug.Log ("Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log ("Receipt: " + e.purchasedProduct.receipt);

		for (int i = 0; i < m_Controller.products.all.Length; i++)
		{
			if (m_Controller.products.all [i] == e.purchasedProduct)
			{
				Debug.LogWarning ("Product " + i + "purchased");
			}
				
		}

		m_PurchaseInProgress = false;
		// The flag is cleared before invoking, so listeners see no purchase in progress inside
		// their handlers.
		onPurchaseEnd.Invoke ();

		// Complete tells the store the purchase is fully handled, so it is not delivered again.
		return PurchaseProcessingResult.Complete;
	}

	public void						OnPurchaseFailed			(Product item, PurchaseFailureReason reason)
	{
		Debug.Log ("Purchase failed: " + item.definition.id);
		Debug.Log (reason);

		m_PurchaseInProgress = false;
		onPurchaseEnd.Invoke ();
	}

	public void						OnInitializeFailed			(InitializationFailureReason error)
	{
		Debug.Log ("Billing failed to initialize!");
		switch (error)
		{
			case InitializationFailureReason.AppNotKnown:
				Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
				break;
			case InitializationFailureReason.PurchasingUnavailable:
				Debug.Log("Billing disabled!");
				break;
			case InitializationFailureReason.NoProductsAvailable:
				Debug.Log("No products available for purchase!");
				break;
		}
	}

	public static Product[]			GetProducts 				()
	{
		if (m_Controller != null)
		{
			return m_Controller.products.all;
		}

		return null;
	}

	public static Product			GetProductWithId 			(string id)
	{
		if (m_Controller != null)
		{
			return m_Controller.products.WithID (id);
		}

		return null;
	}

	public static void				BuyProduct 					(int index)
	{
		m_PurchaseInProgress = true;
		m_Controller.InitiatePurchase (m_Controller.products.all [index]);
	}

	public static void				BuyProduct 					(string id)
	{
		m_PurchaseInProgress = true;
		m_Controller.InitiatePurchase (m_Controller.products.WithID (id));
	}

	public void                     Awake 						()
    {
		DontDestroyOnLoad (gameObject);

        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

		builder.Configure<IGooglePlayConfiguration>().SetPublicKey (googlePlayKey);

        // Product ids and types come from ShopItem prefabs in the IAP resources folder, so adding
        // a product means adding such a prefab.
        ShopItem[] items = Resources.LoadAll<ShopItem>("IAP");
       
        foreach(var item in items)
        {
            builder.AddProduct(item.id, item.type);
            Debug.Log(item.id + " " + item.type);
        }
        
        UnityPurchasing.Initialize (this, builder);
    }

    void                            OnTransactionsRestored      (bool success)
    {
        Debug.Log("Transactions restored.");
    }

    void                            OnDeferred                  (Product item) 
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }
    
    public static void              RestoreTransactions         (System.Action<bool> callback)
    {
        // Uses the Apple extension captured in OnInitialized.
        m_AppleExtensions.RestoreTransactions(callback);
    }
}
