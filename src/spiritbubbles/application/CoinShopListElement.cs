/*
 * Fills one coin-shop row from a store product and its config entry: icon, coin count, price,
 * optional extra-coins label and best-offer badge. Characters the label's font cannot draw are
 * stripped from the store's price text. The currency code is then put in front so the price stays
 * readable.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
	public class CoinShopListElement : MonoBehaviour
	{
		public Image icon;
		public TextMeshProUGUI coinsLabel;
		public TextMeshProUGUI extraCoinsLabel;
		public TextMeshProUGUI priceLabel;
		public Button buyButton;

		public GameObject bestOfferPanel;
		public TextMeshProUGUI bestOfferLabel;

		public void ConfigureWithProductConfigEntry(ProductAndConfigEntry productAndConfigEntry,
		                                            CoinsPackageDescription description)
		{
			icon.sprite = description.icon;

			coinsLabel.text = L.FormatNumber(productAndConfigEntry.configEntry.coins);

			//cleanup price text
			string priceText = productAndConfigEntry.product.priceText;

			//clean out renegade symbols
			List<char> unsupportedChars = new List<char>();
			// HasCharacters returns false and lists the characters of priceText that the
			// TextMeshPro font lacks, such as a currency symbol.
			bool fontHasChars = priceLabel.font.HasCharacters(priceText, out unsupportedChars);

			if (!fontHasChars)
			{
				foreach (var character in unsupportedChars)
				{
					priceText = priceText.Replace(new string(new[]{character}), string.Empty);
				}

				// Prefixed only when something was stripped; e.g. "€5" with no euro glyph becomes
				// "EUR 5".
				priceText = productAndConfigEntry.product.currencyCode + " " + priceText;
			}
			
			priceLabel.text = priceText;

			// Entries with zero or negative extra coins hide the label and skip formatting it.
			var hasExtraCoins = productAndConfigEntry.configEntry.extraCoins > 0;
			extraCoinsLabel.gameObject.SetActive(hasExtraCoins);
			if (hasExtraCoins)
			{
				extraCoinsLabel.text = L.Format(LocaKeys.SHOP_extra_label,
					productAndConfigEntry.configEntry.extraCoins);
			}

			bestOfferPanel.SetActive(productAndConfigEntry.configEntry.isBestOffer);
			if (productAndConfigEntry.configEntry.isBestOffer)
			{
				bestOfferLabel.text = L.Format(LocaKeys.SHOP_best_offer);
			}
		}
	}
}
