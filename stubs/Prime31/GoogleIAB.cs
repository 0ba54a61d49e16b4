// Stand-in for the Prime31 Google billing plug-in (Prime31.GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo): written from the game's callers (PurchaseAndroid.cs), not from Prime31's source.
// Billing answers unpaid: billing is supported, the inventory holds no purchases, every purchase and consume
// fails, unless a test sets GoogleIAB.TestPurchase (the purchase then succeeds with it and can be consumed).
// Results arrive on the next engine frame, as the plug-in's results did.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public string originalJson;
		public string signature;

		public override string ToString()
		{
			return string.Format("<GooglePurchase> productId: {0}", productId);
		}
	}

	public class GoogleSkuInfo
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { if (billingSupportedEvent != null) { billingSupportedEvent(); } }
		internal static void QueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) { queryInventorySucceededEvent(p, s); } }
		internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) { purchaseSucceededEvent(p); } }
		internal static void PurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) { purchaseFailedEvent(error, response); } }
		internal static void ConsumePurchaseSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) { consumePurchaseSucceededEvent(p); } }
		internal static void ConsumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) { consumePurchaseFailedEvent(error); } }
	}

	public static class GoogleIAB
	{
		/// <summary>Response code of a purchase the user did not pay for (cancelled).</summary>
		public const int RESULT_USER_CANCELED = 1;

		/// <summary>Set by a test only: the next purchaseProduct succeeds with this purchase.</summary>
		public static GooglePurchase TestPurchase;

		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		public static void init(string publicKey)
		{
			Dispatcher.Post(GoogleIABManager.BillingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			foreach (GooglePurchase p in owned)
			{
				if (Array.IndexOf(skus, p.productId) >= 0) { purchases.Add(p); }
			}
			Dispatcher.Post(() => GoogleIABManager.QueryInventorySucceeded(purchases, new List<GoogleSkuInfo>()));
		}

		public static void purchaseProduct(string sku)
		{
			GooglePurchase purchase = TestPurchase;
			TestPurchase = null;
			if (purchase != null && purchase.productId == sku)
			{
				owned.Add(purchase);
				Dispatcher.Post(() => GoogleIABManager.PurchaseSucceeded(purchase));
				return;
			}
			Dispatcher.Post(() => GoogleIABManager.PurchaseFailed("Purchase not completed: " + sku, RESULT_USER_CANCELED));
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase = owned.Find(p => p.productId == sku);
			if (purchase != null)
			{
				owned.Remove(purchase);
				Dispatcher.Post(() => GoogleIABManager.ConsumePurchaseSucceeded(purchase));
				return;
			}
			Dispatcher.Post(() => GoogleIABManager.ConsumePurchaseFailed("Item not owned: " + sku));
		}
	}

	/// <summary>Delivers queued results in the next Update of a kept object.</summary>
	internal class Dispatcher : MonoBehaviour
	{
		static Dispatcher instance;
		static readonly List<Action> queue = new List<Action>();

		internal static void Post(Action action)
		{
			queue.Add(action);
			if (instance == null)
			{
				GameObject go = new GameObject("Prime31.GoogleIAB");
				UnityEngine.Object.DontDestroyOnLoad(go);
				instance = go.AddComponent<Dispatcher>();
			}
		}

		void Update()
		{
			Action[] actions = queue.ToArray();
			queue.Clear();
			foreach (Action a in actions)
			{
				a();
			}
		}
	}
}
