// Stand-in for VoxelBusters Cross-Platform Native Plugins 1.x billing (billing stand-in: every purchase answers UNPAID).
using System;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins {
	public enum eBillingTransactionState { PURCHASED, FAILED }

	public enum eBillingTransactionVerificationState { NOT_CHECKED }

	public class BillingProduct {
		public string ProductIdentifier { get; }
		public BillingProduct(string productIdentifier) { ProductIdentifier = productIdentifier; }
		public override string ToString() => "[BillingProduct: ProductIdentifier=" + ProductIdentifier + "]";
	}

	public class BillingSettings {
		public BillingProduct[] Products { get; set; }
	}

	public static class NPSettings {
		// PurchaseManager buys by index: 0-4 = 10, 27, 62, 360, 1000 diamonds, 5 = starter kit 1,
		// 6 = 3 diamonds, 7 = starter kit 2.
		public static BillingSettings Billing { get; } = new BillingSettings { Products = new[] {
			new BillingProduct("diamonds_10"), new BillingProduct("diamonds_27"), new BillingProduct("diamonds_62"),
			new BillingProduct("diamonds_360"), new BillingProduct("diamonds_1000"), new BillingProduct("starter_kit_1"),
			new BillingProduct("diamonds_3"), new BillingProduct("starter_kit_2") } };
	}

	public class BillingTransaction {
		public string ProductIdentifier { get; internal set; }
		public DateTime TransactionDateUTC { get; internal set; }
		public DateTime TransactionDateLocal { get; internal set; }
		public string TransactionIdentifier { get; internal set; }
		public string TransactionReceipt { get; internal set; }
		public eBillingTransactionState TransactionState { get; internal set; }
		public eBillingTransactionVerificationState VerificationState { get; internal set; }
		public string Error { get; internal set; }
		public string RawPurchaseData { get; internal set; }
	}

	public static class NPBinding {
		public static Billing Billing { get; } = new Billing();
	}

	// BuyProduct answers at once: FAILED (no money is taken) unless a test sets SimulatePaid,
	// in which case it answers PURCHASED with a receipt that the game server stand-in refuses.
	public class Billing {
		public delegate void ProductsRequestCompletion(BillingProduct[] _regProductsList, string _error);
		public delegate void TransactionResponse(BillingTransaction[] _transactionList, string _error);
		public static event ProductsRequestCompletion DidFinishProductsRequestEvent;
		public static event TransactionResponse DidReceiveTransactionInfoEvent;

		// Tests only.
		public static bool SimulatePaid;

		// Like the plugin, the store's answer comes later (the game subscribes after asking).
		public virtual void RequestForBillingProducts(BillingProduct[] _billingProducts) {
			SdkCallbacks.Post(() => { foreach (ProductsRequestCompletion h in Handlers(DidFinishProductsRequestEvent)) h(_billingProducts, null); });
		}

		public virtual void RestoreCompletedTransactions() { Answer(new BillingTransaction[0]); }

		public virtual bool IsProductPurchased(string _productIdentifier) => false;

		public virtual void BuyProduct(string _productIdentifier) {
			DateTime now = DateTime.UtcNow;
			var t = new BillingTransaction { ProductIdentifier = _productIdentifier, TransactionDateUTC = now, TransactionDateLocal = now.ToLocalTime(),
				VerificationState = eBillingTransactionVerificationState.NOT_CHECKED };
			if (SimulatePaid) {
				t.TransactionState = eBillingTransactionState.PURCHASED;
				t.TransactionIdentifier = "standin." + Guid.NewGuid().ToString("N");
				t.RawPurchaseData = MiniJSON.Json.Serialize(new Dictionary<string, object> { ["orderId"] = t.TransactionIdentifier,
					["productId"] = _productIdentifier, ["purchaseTime"] = new DateTimeOffset(now).ToUnixTimeMilliseconds() });
				t.TransactionReceipt = t.RawPurchaseData;
			}
			else {
				t.TransactionState = eBillingTransactionState.FAILED;
				t.Error = "purchase not completed (billing stand-in)";
			}
			Answer(new[] { t });
		}

		void Answer(BillingTransaction[] list) {
			foreach (TransactionResponse h in Handlers(DidReceiveTransactionInfoEvent)) h(list, null);
		}

		// The events are static and the game never unsubscribes, so handlers of destroyed objects (earlier
		// scenes, earlier tests) are skipped.
		static IEnumerable<Delegate> Handlers(Delegate d) {
			if (d == null) yield break;
			foreach (Delegate h in d.GetInvocationList())
				if (!(h.Target is UnityEngine.Object o) || o != null) yield return h;
		}
	}
}
