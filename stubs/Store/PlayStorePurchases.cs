// Stand-in for the app store's own records (Google Play's orders): every paid purchase with its receipt (the
// purchase data and its signature) and whether the app has consumed it. Kept in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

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

		static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "play-store", "purchases.json"); }
		}

		// The order id of the purchase whose receipt this is, as the store's server API answers a backend; null when
		// the store never sold it.
		public static string FindOrder(string purchaseData, string signature)
		{
			var purchase = Load().FirstOrDefault(p => p.purchaseData == purchaseData && p.signature == signature);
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
			var purchases = Load();
			purchases.Add(purchase);
			Save(purchases);
			return purchase;
		}

		internal static Purchase FindUnconsumed(string productId)
		{
			return Load().FirstOrDefault(p => p.productId == productId && !p.consumed);
		}

		internal static List<Purchase> Unconsumed()
		{
			return Load().Where(p => !p.consumed).ToList();
		}

		internal static bool Consume(string productId)
		{
			var purchases = Load();
			var purchase = purchases.FirstOrDefault(p => p.productId == productId && !p.consumed);
			if (purchase == null)
				return false;
			purchase.consumed = true;
			Save(purchases);
			return true;
		}

		static List<Purchase> Load()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<List<Purchase>>(File.ReadAllText(FilePath), s_json) : new List<Purchase>();
		}

		static void Save(List<Purchase> purchases)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(purchases, s_json));
		}
	}
}
