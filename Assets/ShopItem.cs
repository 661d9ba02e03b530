/*
 * Describes one purchasable product by id and type; Price and HasReceipt query UnityIAP, and Buy
 * registers a one-shot handler on UnityIAP.onPurchaseEnd before it starts the purchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class ShopItem : MonoBehaviour 
{
	public string 					id;
	public ProductType 				type;

	public string 					Price 
	{
		get 
		{ 
			Product product = UnityIAP.GetProductWithId (id);
			return (product != null) ? product.metadata.localizedPriceString : string.Empty; 
		}
	}

	public bool						HasReceipt
	{
		get 
		{ 
			Product product = UnityIAP.GetProductWithId (id);
			// A PlayerPrefs value of 1 keeps the item owned even when the store controller is not
			// initialized or reports no receipt.
			return (PlayerPrefs.GetInt(id) == 1) || ((product != null) && (product.hasReceipt)); 
		}
	}

	public void 					Buy (UnityAction<bool> onPurchaseSuccess)
	{
		if (UnityIAP.m_PurchaseInProgress)
		{
			onPurchaseSuccess (false);
			return;
		}

		UnityIAP.onPurchaseEnd.AddListener
		(
			() => 
			{
				Product product = UnityIAP.GetProductWithId (id);
				if ((product != null) && (product.hasReceipt))
				{
					PlayerPrefs.SetInt (id, 1);
				}

				onPurchaseSuccess (HasReceipt);
				UnityIAP.onPurchaseEnd.RemoveAllListeners ();
			}
		);

		UnityIAP.BuyProduct (id);
	}
}
