/*
 * Shows the current life count with a countdown to the next life, and lets the buy button fire
 * only while the player has no lives. SetupWithUserInventory starts a per-frame coroutine that
 * re-reads the inventory and refreshes the label and button state.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
	public class BuyLivesButton : MonoBehaviour
	{
		public Image plusButtonImage;
		public Button buyButton;
		public TextMeshProUGUI livesLabel;

		public ButtonSignal buyButtonPressed = new ButtonSignal();

		private bool _isOutOfLives;
		private string _textDisplayed = string.Empty;

		protected void Awake()
		{
			buyButton.onClick.AddListener(HandleBuyButtonPressed);
		}

		private void HandleBuyButtonPressed()
		{
			// Clicks are dropped here while lives remain, in addition to the button being disabled
			// then.
			if (_isOutOfLives)
			{
				buyButtonPressed.Dispatch();
			}
		}

		private void UpdateLivesInternal(IUserInventoryReadonly userInventory, LivesConfig livesConfig)
		{
			int lives = userInventory.GetLives();

			_isOutOfLives = lives == 0;

			plusButtonImage.gameObject.SetActive(_isOutOfLives);
			buyButton.enabled = _isOutOfLives;

			string stringItDisplays = lives.ToString();

			if (!livesConfig.IsFull(lives))
			{
				// Only the Minutes and Seconds parts are shown; e.g. 4 lives with the next life 3
				// min 7 s away displays "4(03:07)".
				TimeSpan remainingLifeTime = userInventory.GetNextIncrementTime().Subtract(DateTime.UtcNow);

				stringItDisplays += string.Format("({0:D2}:{1:D2})",
					remainingLifeTime.Minutes,
					remainingLifeTime.Seconds);
			}

			// The label is written only when the string changes, which with a running countdown is
			// about once per second.
			if (stringItDisplays != _textDisplayed)
			{
				livesLabel.text = stringItDisplays;
				_textDisplayed = stringItDisplays;
			}
		}

		public void SetupWithUserInventory(IUserInventoryReadonly inventory, LivesConfig livesConfig)
		{
			StartCoroutine(UpdateLivesRoutine(inventory, livesConfig));
		}

		/// <summary>
		/// Never ends on its own; it runs until the component's coroutines stop, and each setup
		/// call starts another loop.
		/// </summary>
		private IEnumerator UpdateLivesRoutine(IUserInventoryReadonly inventory, LivesConfig livesConfig)
		{
			while (true)
			{
				UpdateLivesInternal(inventory, livesConfig);
				yield return null;
			}
		}
	}
}
