/*
 * Sells item packs through the OpenIAB plugin for the Google store. Start maps every entry in
 * ProductIds to a store SKU of the same name and then initializes billing. The plugin reports back
 * through static events, which the component subscribes to only while enabled. PurchasePack runs
 * one purchase at a time. The success event, or failure code 7, unlocks the selected pack through
 * PurchaseSucceded.
 */
using UnityEngine;
using System.Collections;
using OnePF;
using System.Collections.Generic;
using UnityEngine.UI;

public class InAppPurchase : MonoBehaviour
{
	/// <summary>
	/// PurchasePack(n) sells ProductIds[n-1], and the same index picks the item name in
	/// LoadItems.inAppPurchaseItemName.
	/// </summary>
	public string[] ProductIds;

	private bool _isInitialized;
	private string _label = string.Empty;
	private Inventory _inventory;

	private bool purchaseInProcess;

	private int selectedPackID;

	public Text messageText;

	private void OnEnable() {
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// The events are static, so without removal they would keep calling this component after it is
	/// disabled.
	/// </summary>
	private void OnDisable() {
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	// Use this for initialization
	void Start () 
	{
		for(int i=0; i<ProductIds.Length; i++)
		{
			OpenIAB.mapSku(ProductIds[i], OpenIAB_Android.STORE_GOOGLE, ProductIds[i]);
		}

		InitIAB ();
	}
	
	private void InitIAB() 
	{
		var options = new Options();
		// Timeouts are in milliseconds: 20 s for an inventory check, which is switched off just
		// below, and 10 s for finding a store.
		options.checkInventoryTimeoutMs = 20000;
		options.discoveryTimeoutMs = 10000;
		options.checkInventory = false;
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

		options.verifyMode = OptionsVerifyMode.VERIFY_SKIP;
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		var storeKeys = new Dictionary<string, string>{{OpenIAB_Android.STORE_GOOGLE, key}};
		options.storeKeys = storeKeys;
		
		OpenIAB.init(options);
	}

	public void PurchasePack (int packID)
	{
		// packID is 1-based and must lie in 1..ProductIds.Length. The flag blocks a second
		// purchase until a success or failure event clears it; meanwhile a tap only shows
		// messageText for 1.5 seconds. Example: PurchasePack(2) buys ProductIds[1] and remembers
		// index 1.
		if(!purchaseInProcess)
		{
			purchaseInProcess = true;

			Debug.Log ("Sku : " + ProductIds[packID-1]);
			selectedPackID = packID - 1;

			OpenIAB.purchaseProduct(ProductIds[packID - 1], string.Empty);
		}
		else
		{
			StartCoroutine(ShowMessage());
		}
	}

	private IEnumerator ShowMessage ()
	{
		messageText.enabled = true;

		yield return new WaitForSeconds (1.5f);

		messageText.enabled = false;
	}

	public void PurchaseSucceded ()
	{
		// Relies on selectedPackID from the last PurchasePack call. Setting the item's key to 1
		// marks it owned before the store manager is rebuilt and the item loaded. FA_BANNER is set
		// to 1 before ShowHideBanner is called.
		LoadItems loadItemsObj = FindObjectOfType<LoadItems>();
		PlayerPrefs.SetInt (loadItemsObj.inAppPurchaseItemName[selectedPackID], 1);
		FindObjectOfType<StoreManager>().InitiateStoreManager();
		
		loadItemsObj.LoadItemFromCacheOrDownload(selectedPackID);

		PlayerPrefsHelper.SetIntegerVal ("FA_BANNER", 1);
		Admob.Instance.ShowHideBanner();
	}

	private void billingSupportedEvent() {
		_isInitialized = true;
		Debug.Log("billingSupportedEvent");
	}
	
	private void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	
	private void queryInventorySucceededEvent(Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		if(inventory != null) {
			_label = inventory.ToString();
			_inventory = inventory;
		}
	}
	
	private void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
		_label = error;
	}
	
	private void purchaseSucceededEvent(Purchase purchase) {
		purchaseInProcess = false;
		Debug.Log("purchaseSucceededEvent: " + purchase.Sku);
		_label = "PURCHASED:" + purchase.ToString();
		PurchaseSucceded ();
	}
	
	private void purchaseFailedEvent(int errorCode, string errorMessage) {
		purchaseInProcess = false;
		Debug.Log("purchaseFailedEvent: " + errorMessage);
		_label = "Purchase Failed: " + errorMessage;

		// Error code 7 takes the same unlock path as a success; any other code only records the
		// message.
		if(errorCode == 7)
		{
			PurchaseSucceded ();
		}
	}
	
	private void consumePurchaseSucceededEvent(Purchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		_label = "CONSUMED: " + purchase.ToString();
	}
	
	private void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
		_label = "Consume Failed: " + error;
	}
}
