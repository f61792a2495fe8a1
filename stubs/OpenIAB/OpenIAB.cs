// Billing stand-in for OpenIAB (OnePF): the store answers unpaid. Only a test's own call
// (paidForTests, visible to the test assembly alone) makes it answer paid.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class OpenIABEventManager {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<OnePF.Inventory> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<OnePF.Purchase> purchaseSucceededEvent;
	public static event Action<int, string> purchaseFailedEvent;
	public static event Action<OnePF.Purchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void PurchaseSucceeded(OnePF.Purchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(int code, string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(code, error); }
	internal static void ConsumeSucceeded(OnePF.Purchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
}

namespace OnePF {

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public class Options {
		public bool checkInventory;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public SearchStrategy storeSearchStrategy;
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public class Inventory { }

	public class Purchase {
		public string Sku { get; internal set; }
	}

	public static class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
	}

	public static class OpenIAB {
		/// <summary>False: every purchase fails as unpaid. Set by a test alone.</summary>
		internal static bool paidForTests;

		/// <summary>
		/// Empty in this stub; OpenIAB keeps this mapping from a SKU to a store's own SKU.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku) { }

		/// <summary>
		/// The options are ignored and billing is always reported as supported, at once.
		/// </summary>
		public static void init(Options options) { OpenIABEventManager.BillingSupported(); }

		public static void purchaseProduct(string sku, string developerPayload = "") {
			if (paidForTests) OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = sku });
			else OpenIABEventManager.PurchaseFailed(-1005, "Purchase not paid");
		}

		/// <summary>
		/// Reports success at once without asking any store, where OpenIAB answers only after the
		/// store has consumed the purchase.
		/// </summary>
		public static void consumeProduct(Purchase purchase) { OpenIABEventManager.ConsumeSucceeded(purchase); }
	}
}
