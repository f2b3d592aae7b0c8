// Stand-in for the Prime31 Google in-app billing plug-in (namespace Prime31). No store is reached:
// each request is answered a second later, and always unpaid: a purchase fails and an
// inventory query finds no purchases.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public class GoogleSkuInfo
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		internal static void PurchaseFailed(string message, int code)
		{
			if (purchaseFailedEvent != null) purchaseFailedEvent(message, code);
		}

		internal static void InventoryFound(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
		}
	}

	public static class GoogleIAB
	{
		// Seconds the store takes to answer.
		const float Latency = 1f;

		public static void init(string publicKey) { }

		public static void purchaseProduct(string sku)
		{
			Engine.Later(Latency, () => GoogleIABManager.PurchaseFailed("purchase of " + sku + " not paid", 1));
		}

		public static void queryInventory(string[] skus)
		{
			Engine.Later(Latency, () => GoogleIABManager.InventoryFound(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
		}
	}
}
