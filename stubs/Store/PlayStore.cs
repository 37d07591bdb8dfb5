// Stand-in for the app store of the device: Google Play and its billing plugin, as the purchasing SDK's native
// calls reach them. It lists the products set up for the app with their prices and sells them; its answers
// come a frame later as messages to the SDK's companion object (UnitySendMessage). A purchase is declined
// (unpaid) unless a test's own call has set PlayStore.paysPurchases; a paid one is recorded with its receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using UnityEngine;

namespace AppStore
{
	public static class PlayStore
	{
		public enum QueryState
		{
			NotStarted,
			Querying,
			Ready,
			Failed
		}

		// Whether the store's payment goes through. Only a test sets it, with its own call; Player.Reset clears it.
		public static bool paysPurchases;

		// The in-app products set up for this app in the store's console, with their prices.
		static readonly (string productId, string title, long priceMicros, string currency, string priceText)[] s_catalogue =
		{
			("coins_tiny", "Handful of coins", 990000, "EUR", "€0.99"),
			("coins_small", "Pouch of coins", 4990000, "EUR", "€4.99"),
			("coins_medium", "Bag of coins", 9990000, "EUR", "€9.99"),
			("coins_large", "Chest of coins", 19990000, "EUR", "€19.99"),
			("coins_huge", "Cart of coins", 49990000, "EUR", "€49.99"),
			("coins_giant", "Vault of coins", 99990000, "EUR", "€99.99"),
		};

		static readonly List<(int frame, Action action)> s_answers = new List<(int, Action)>();
		static string s_companion;
		static string[] s_queried;
		static QueryState s_queryState;
		static bool s_infoLog;
		static bool s_relayLog;

		static PlayStore()
		{
			Player.s_onUpdate += DeliverAnswers;
			Player.s_onReset += Reset;
		}

		// Connects the app to the store and looks up its products; publicKey is the app's licence key, which the
		// plugin would check signatures with (here the backend checks receipts against the store's records).
		public static void Initialize(string[] productIds, string companionGameObjectName, string publicKey)
		{
			s_companion = companionGameObjectName;
			s_queried = productIds.ToArray();
			s_queryState = QueryState.Querying;
			Log("connected, querying " + string.Join(", ", s_queried));
			Later(() => s_queryState = QueryState.Ready);
		}

		public static QueryState GetProductQueryState()
		{
			return s_queryState;
		}

		// The product's store listing as JSON; null when the query is not done or the store has no such product.
		public static string GetProductData(string productId)
		{
			if (s_queryState != QueryState.Ready || !s_queried.Contains(productId))
				return null;
			foreach (var p in s_catalogue)
				if (p.productId == productId)
					return JsonSerializer.Serialize(new Dictionary<string, object>
					{
						{ "productId", p.productId },
						{ "type", "inapp" },
						{ "title", p.title },
						{ "price", p.priceText },
						{ "price_amount_micros", p.priceMicros },
						{ "price_currency_code", p.currency },
					});
			return null;
		}

		// The store's purchase dialog. Unless the payment goes through, the answer is a failed purchase.
		public static void MakePurchase(string productId)
		{
			string failure = null;
			if (s_companion == null)
				failure = "PurchasingUnavailable";
			else if (!s_catalogue.Any(p => p.productId == productId))
				failure = "ProductUnavailable";
			else if (PlayStorePurchases.FindUnconsumed(productId) != null)
				failure = "ExistingPurchasePending";
			else if (!paysPurchases)
				failure = "PaymentDeclined";

			if (failure != null)
			{
				Log("purchase of " + productId + " failed: " + failure);
				Send("OnPurchaseFailed", JsonSerializer.Serialize(new Dictionary<string, string>
				{
					{ "productId", productId },
					{ "reason", failure },
					{ "message", "The store did not sell " + productId + ": " + failure },
				}));
				return;
			}
			var purchase = PlayStorePurchases.Record(productId, NewOrderId(), RandomBase64(32), RandomBase64(256));
			Log("sold " + productId + ", order " + purchase.orderId);
			SendPurchase(purchase);
		}

		// A consumable is sold again only once the app has consumed its last purchase.
		public static void ConsumePurchase(string productId)
		{
			Log("consumed " + productId + (PlayStorePurchases.Consume(productId) ? "" : ": no purchase to consume"));
		}

		// Hands the purchases that the app has not consumed yet over again.
		public static void RefreshProductsAndTransactions()
		{
			foreach (var purchase in PlayStorePurchases.Unconsumed())
				SendPurchase(purchase);
		}

		public static void SetForceInfoLog(bool status)
		{
			s_infoLog = status;
		}

		// The plugin's log reaches the game's log either way here.
		public static void SetRelayLoggingToUnity(bool status)
		{
			s_relayLog = status;
		}

		static void SendPurchase(PlayStorePurchases.Purchase purchase)
		{
			Send("OnPurchaseSucceeded", JsonSerializer.Serialize(new Dictionary<string, string>
			{
				{ "productId", purchase.productId },
				{ "orderId", purchase.orderId },
				{ "purchaseData", purchase.purchaseData },
				{ "signature", purchase.signature },
			}));
		}

		// UnitySendMessage: the message reaches the active object of that name on the main thread, in a later frame.
		static void Send(string method, string message)
		{
			string target = s_companion;
			Later(() =>
			{
				var companion = GameObject.s_all.FirstOrDefault(go => go.name == target && !go.m_Destroyed && go.activeInHierarchy);
				if (companion == null)
					Debug.LogWarning("PlayStore: no object named " + target + " for " + method);
				else
					companion.SendMessage(method, message);
			});
		}

		static void Later(Action action)
		{
			s_answers.Add((Time.frameCount, action));
		}

		static void DeliverAnswers()
		{
			var due = s_answers.Where(a => a.frame < Time.frameCount).ToList();
			s_answers.RemoveAll(a => a.frame < Time.frameCount);
			foreach (var answer in due)
			{
				try
				{
					answer.action();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		static void Reset()
		{
			paysPurchases = false;
			s_answers.Clear();
			s_companion = null;
			s_queried = null;
			s_queryState = QueryState.NotStarted;
		}

		static void Log(string message)
		{
			if (s_infoLog || s_relayLog)
				Debug.Log("PlayStore: " + message);
		}

		static string NewOrderId()
		{
			return string.Format("GPA.{0}-{1}-{2}-{3}", Digits(4), Digits(4), Digits(4), Digits(5));
		}

		static string Digits(int count)
		{
			var digits = new char[count];
			for (int i = 0; i < count; i++)
				digits[i] = (char)('0' + RandomNumberGenerator.GetInt32(10));
			return new string(digits);
		}

		static string RandomBase64(int bytes)
		{
			return Convert.ToBase64String(RandomNumberGenerator.GetBytes(bytes));
		}
	}
}
