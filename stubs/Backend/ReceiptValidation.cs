// Stand-in for the maker's backend server (SBS): receipt validation. A receipt is valid when the store it comes
// from recorded that purchase with that signature, and it is accepted once: each accepted order is kept in the
// server's folder, so a second validation of it answers AlreadyValidated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using AppStore;
using UnityEngine;

namespace Alsanor.Backend
{
	public static partial class SbsServer
	{
		public enum ReceiptValidationResult
		{
			Valid,
			Invalid,
			AlreadyValidated
		}

		// store is "google" or "ios"; this device's store stand-in is Google Play, so no App Store receipt is known.
		public static ReceiptValidationResult ValidateReceipt(string userId, string store, string receiptInBase64, string signature, Dictionary<string, object> trackingData)
		{
			if (!IsKnownUser(userId))
				throw new UnauthorizedAccessException("SBS: unknown user " + userId);

			string orderId = null;
			if (store == "google" && receiptInBase64 != null && signature != null)
			{
				string purchaseData;
				try
				{
					purchaseData = Encoding.UTF8.GetString(Convert.FromBase64String(receiptInBase64));
				}
				catch (FormatException)
				{
					purchaseData = null;
				}
				if (purchaseData != null)
					orderId = PlayStorePurchases.FindOrder(purchaseData, signature);
			}
			if (orderId == null)
			{
				Debug.Log("SBS: " + store + " receipt rejected, the store has no such purchase");
				return ReceiptValidationResult.Invalid;
			}

			var tracked = new Dictionary<string, string>();
			if (trackingData != null)
				foreach (var parameter in trackingData)
					tracked[parameter.Key] = Convert.ToString(parameter.Value, CultureInfo.InvariantCulture);
			byte[] record = JsonSerializer.SerializeToUtf8Bytes(new { userId, trackingData = tracked });

			string folder = Path.Combine(Root, "receipts", store);
			Directory.CreateDirectory(folder);
			try
			{
				using (var file = new FileStream(Path.Combine(folder, orderId), FileMode.CreateNew))
					file.Write(record, 0, record.Length);
			}
			catch (IOException) when (File.Exists(Path.Combine(folder, orderId)))
			{
				Debug.Log("SBS: receipt of order " + orderId + " was validated before");
				return ReceiptValidationResult.AlreadyValidated;
			}
			Debug.Log("SBS: receipt of order " + orderId + " validated for user " + userId);
			return ReceiptValidationResult.Valid;
		}
	}
}
