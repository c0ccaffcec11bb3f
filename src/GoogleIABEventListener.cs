using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Joins the billing plug-in's events to AppStore, in the response format AppStore parses.
/// </summary>
public class GoogleIABEventListener : MonoBehaviour {

	public static GoogleIABEventListener instance = null;

	// The purchases the store reports owned, read by AppStore's restore.
	public List<GooglePurchase> RestoreList = new List<GooglePurchase> ();

	void Awake () {
		instance = this;
	}

	void OnEnable () {
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable () {
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	void billingSupportedEvent () {
		AppStore.instance.SetupStore ();
	}

	void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		RestoreList = purchases;
		string productList = string.Empty;
		foreach (GoogleSkuInfo sku in skus)
			productList += sku.title + ":" + sku.price + ":" + sku.productId + ";";
		AppStore.instance.StoreResponse ("status|productList|" + productList);
	}

	void purchaseSucceededEvent (GooglePurchase purchase) {
		AppStore.instance.StoreResponse ("purchase|success|" + purchase.productId);
	}

	void purchaseFailedEvent (string productId, string error) {
		AppStore.instance.StoreResponse ("purchase|fail|" + productId + "|" + error);
	}
}
