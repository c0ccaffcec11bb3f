/*
 * Handles the remove-ads purchase. Start registers this object as the store listener and starts
 * the store; RemoveAds and RestorePurchases show a waiting dialog; the listener callbacks then
 * report results and mark ads as purchased after a purchase or a restore that succeeds.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameStore : MonoBehaviour, IStoreListener
{
	// Use this for initialization

	public static InGameStore instance=null;
	int purchased;
	void Start () 
	{
		AppStore.instance.storeListener=this;
		AppStore.instance.AndroidStoreInit();

		instance=this;

	
		// Writes a new random value under "star" when the key is missing or holds 0 or less; a
		// positive stored value is kept.
		purchased=  PlayerPrefs.GetInt("star",int.MinValue);
		if(purchased==int.MinValue)
		{
			purchased =  Random.Range(-3000,-284235);
			PlayerPrefs.SetInt("star",purchased);
		}
		else if(purchased<=0)
		{
			purchased =  Random.Range(-3000,-284235);
			PlayerPrefs.SetInt("star",purchased);
		}
	}
	void OnDestroy() 
	{
		instance=null;
	}

	// Update is called once per frame
	void Update () 
	{

	}
	public void RemoveAds()
	{
		Dialog.Show("Connectiong to Google Play store.", true);
		AppStore.instance.Buy("com.welmelix.grannytap.removeads");
	}
	public void RestorePurchases()
	{
		
		
		Dialog.Show("Connecting to Google Play store.", true);
		AppStore.instance.RestorePurchases();
		
		
		
		
	}
	public void ErrorOccured(AppStore.Message errorKey) 
	{
	}
	 /// <summary>
	 /// Marks ads as purchased for any item id, whether bought now or restored.
	 /// </summary>
	 public void PurchaseSuccess(string itemId, bool restored, bool restoringAll) 
	{
		Dialog.Show("No more ads!\n Thank you for your support <3", false);
		AppStore.SetAdsPurchased(true);
	}
	 public void PurchaseFailed(string itemId, string error) 
	{
		Dialog.Show("There was an error while trying to remove ads.", false);
	}
	 public void ProductListAcquired(List<AppStore.StoreItem> items) 
	{
	  // function raises when product list is refreshed
	}
	public void StatusReport(AppStore.Message status) 
	{
		Dialog.Show(status.ToString(), false);
	}
	 public void RestoreFinished(string error) 
	{
		// Only an empty error string counts as a successful restore; any other value shows no
		// dialog and changes nothing.
		if(error==string.Empty)
		{
			Dialog.Show("Purchases restored.", false);
			AppStore.SetAdsPurchased(true);
		}
	}
}
