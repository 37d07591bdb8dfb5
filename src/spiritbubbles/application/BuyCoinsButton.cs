/*
 * Forwards clicks of the coins button to buyButtonPressed for owners to subscribe to; coinsLabel
 * is exposed for them to set up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
	public class BuyCoinsButton : MonoBehaviour
	{
		public Button buyButton;
		public CoinsLabel coinsLabel;

		public ButtonSignal buyButtonPressed = new ButtonSignal();

		protected void Awake()
		{
			buyButton.onClick.AddListener(HandleBuyButtonPressed);
		}

		private void HandleBuyButtonPressed()
		{
			buyButtonPressed.Dispatch();
		}
	}
}
