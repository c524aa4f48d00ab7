// Stand-in for Prime31's Google in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo,
// Prime31.Utils): the billing service of an unpaid user's device. Each call answers at once through GoogleIABManager's
// events: the inventory lists the products asked for and the purchases not consumed yet; a purchase fails unless a
// test's own call (payNextPurchase) has paid for it; consuming takes an owned purchase away.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class GoogleIAB
{
	static bool paid;
	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

	// The key would check the signatures of purchases; the stand-in signs none.
	public static void init(string publicKey)
	{
		Debug.Log("[billing] init");
		GoogleIABManager.billingSupportedEvent?.Invoke();
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("[billing] queryInventory " + string.Join(",", skus));
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned.Where(p => skus.Contains(p.productId)).ToList(),
				skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Debug.Log("[billing] purchaseProduct " + sku + (paid ? " (paid)" : " (unpaid)"));
		if (!paid) {
			GoogleIABManager.purchaseFailedEvent?.Invoke("the user did not pay for " + sku);
			return;
		}
		paid = false;
		GooglePurchase purchase = new GooglePurchase { productId = sku };
		owned.Add(purchase);
		// The signature argument is always empty here. Prime31's plugin passes the store's
		// signature of the purchase data.
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent?.Invoke("{\"productId\":\"" + sku + "\",\"developerPayload\":\"" + developerPayload + "\"}", "");
		GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase);
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("[billing] consumeProduct " + sku);
		GooglePurchase purchase = owned.Find(p => p.productId == sku);
		if (purchase == null) {
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke("item not owned: " + sku);
			return;
		}
		owned.Remove(purchase);
		GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase);
	}

	public static void consumeProducts(string[] skus) { foreach (string sku in skus) consumeProduct(sku); }

	// Only a test calls this: the next purchase is paid for, so it succeeds.
	public static void payNextPurchase() { paid = true; }

	// The engine forgets every object (Engine.Reset): their handlers and the purchases go too.
	internal static void Reset()
	{
		paid = false;
		owned.Clear();
		foreach (FieldInfo f in typeof(GoogleIABManager).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, null);
	}
}

// The plugin's events (delegate fields, so that GoogleIAB can raise them; a test may raise one as the service would).
public class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public class GooglePurchase
{
	public string productId { get; internal set; }

	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId { get; internal set; }

	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;
			Debug.Log(list == null ? obj : "[" + string.Join(", ", list.Cast<object>()) + "]");
		}
	}
}
