// Stand-in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// Billing is supported and the inventory is empty; every purchase fails (not paid) through purchaseFailedEvent,
// on the next frame. Only a test's own TestSucceedNext makes one purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased }
	public string productId;
	public GooglePurchaseState purchaseState;
	public string originalJson;
	public string signature;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}

public static class GoogleIAB
{
	static string _testSku;
	static readonly List<string> _owned = new List<string>();

	/// <summary>Test-only: the next purchaseProduct of this sku succeeds.</summary>
	public static void TestSucceedNext(string sku) { _testSku = sku; }
	internal static void ResetStandIn() { _testSku = null; _owned.Clear(); }

	static GooglePurchase Bought(string sku)
	{
		// The receipt holds only productId and an empty signature, unlike Google Play's, which
		// carries order data and a signature made with the app's key.
		return new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased, originalJson = "{\"productId\":\"" + sku + "\"}", signature = string.Empty };
	}

	public static void init(string publicKey) { Engine.Post(GoogleIABManager.RaiseBillingSupported); }
	public static void setAutoVerifySignatures(bool value) { }

	public static void queryInventory(string[] skus)
	{
		// The skus asked for are ignored and no sku details come back, whereas the plugin returns
		// price and details for each queried sku.
		var purchases = _owned.ConvertAll(Bought);
		Engine.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, new List<GoogleSkuInfo>()));
	}

	public static void purchaseProduct(string sku)
	{
		if (_testSku != null && sku == _testSku) {
			_testSku = null;
			_owned.Add(sku);
			Engine.Post(() => GoogleIABManager.RaisePurchaseSucceeded(Bought(sku)));
		} else {
			Engine.Post(() => GoogleIABManager.RaisePurchaseFailed("Purchase not paid"));
		}
	}

	public static void consumeProduct(string sku)
	{
		if (_owned.Remove(sku)) Engine.Post(() => GoogleIABManager.RaiseConsumeSucceeded(Bought(sku)));
		else Engine.Post(() => GoogleIABManager.RaiseConsumeFailed("Item not owned"));
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void RaisePurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void RaisePurchaseFailed(string e) { if (purchaseFailedEvent != null) purchaseFailedEvent(e); }
	internal static void RaiseConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void RaiseConsumeFailed(string e) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }
}
