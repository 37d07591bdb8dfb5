/*
 * One shop slot whose amount, price and icon the dialog fills; amount goes through a localized
 * label format, price through localized number formatting.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayBoostShopItem : MonoBehaviour
	{
		public TextMeshProUGUI amountLabel;
		public TextMeshProUGUI priceLabel;
		public Button button;
		public Image icon;

		public void SetAmount(int amount)
		{
			amountLabel.text = L.Format( LocaKeys.GENERAL_x_label, amount);
		}

		public void SetPrice(int price)
		{
			priceLabel.text = L.FormatNumber( price );
		}

		public void SetSprite(Sprite sprite)
		{
			icon.sprite = sprite;
		}
	}
}
