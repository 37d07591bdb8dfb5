// Stand-in for the app store's own records (Google Play's orders): every paid purchase with its receipt (the
// purchase data and its signature) and whether the app has consumed it. Kept in memory only, so that nothing but a
// test's own call can make a purchase paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace AppStore
{
	public static class PlayStorePurchases
	{
		public class Purchase
		{
			public string orderId;
			public string productId;
			public string purchaseData;
			public string signature;
			public bool consumed;
		}

		static readonly List<Purchase> s_purchases = new List<Purchase>();

		// The order id of the purchase whose receipt this is, as the store's server API answers a backend; null when
		// the store never sold it.
		public static string FindOrder(string purchaseData, string signature)
		{
			var purchase = s_purchases.FirstOrDefault(p => p.purchaseData == purchaseData && p.signature == signature);
			return purchase == null ? null : purchase.orderId;
		}

		internal static Purchase Record(string productId, string orderId, string purchaseToken, string signature)
		{
			var purchase = new Purchase
			{
				orderId = orderId,
				productId = productId,
				purchaseData = JsonSerializer.Serialize(new Dictionary<string, object>
				{
					{ "orderId", orderId },
					{ "productId", productId },
					{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
					{ "purchaseState", 0 },
					{ "purchaseToken", purchaseToken },
				}),
				signature = signature,
			};
			s_purchases.Add(purchase);
			return purchase;
		}

		internal static Purchase FindUnconsumed(string productId)
		{
			return s_purchases.FirstOrDefault(p => p.productId == productId && !p.consumed);
		}

		internal static List<Purchase> Unconsumed()
		{
			return s_purchases.Where(p => !p.consumed).ToList();
		}

		internal static bool Consume(string productId)
		{
			var purchase = s_purchases.FirstOrDefault(p => p.productId == productId && !p.consumed);
			if (purchase == null)
				return false;
			purchase.consumed = true;
			return true;
		}
	}
}
