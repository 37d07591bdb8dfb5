/*
 * Shows one boost's button: locked or unlocked, active or inactive sprites, and either a plus icon
 * or the owned count. While the button is enabled, a coroutine polls the inventory passed to
 * SetupWithUserInventory every frame and hands the count to SetAmount. SetAmount changes the UI
 * only when the count changes. SetupIsUnlocked clears that cache so the next poll reapplies
 * visibility under the new lock state.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayBoostButton : MonoBehaviour
	{
		public Sprite inactiveBackgroundSprite;
		public Sprite inactiveIcon;
		public Sprite activeBackgroundSprite;
		public Sprite activeIcon;
		public GameObject plusIcon;
		public TextMeshProUGUI amountText;
		public Image backgroundImage;
		public Image iconImage;
		public GameObject lockIcon;
		public Button button;
		
		public BoostType boostType;

		/// <summary>
		/// -1 means no amount has been shown yet, so the first poll always passes the change check
		/// in SetAmount.
		/// </summary>
		private int _cachedAmount = -1;
		private IUserInventoryReadonly _inventory;
		private bool _isUnlocked;

		public void SetupWithUserInventory(IUserInventoryReadonly inventory)
		{
			_inventory = inventory;
		}

		public void SetupIsUnlocked(bool isUnlocked)
		{
			_cachedAmount = -1;
			iconImage.gameObject.SetActive(isUnlocked);
			plusIcon.SetActive(isUnlocked);
			amountText.gameObject.SetActive(isUnlocked);
			button.interactable = isUnlocked;

			if (!isUnlocked)
			{
				// Reset to inactive mode when locked
				SetActiveMode(false);
			}
			lockIcon.SetActive(!isUnlocked);
			_isUnlocked = isUnlocked;
		}
		
		public void OnEnable()
		{
			// Unity stops coroutines when the object is disabled, so polling restarts on each
			// enable.
			StartCoroutine(UpdateAmountRoutine());
		}

		private IEnumerator UpdateAmountRoutine()
		{
			while (true)
			{
				if (_inventory != null)
				{
					SetAmount(_inventory.GetBoostAmount(boostType));
				}
				yield return null;
			}
		}

		public void SetActiveMode(bool isEnabled)
		{
			iconImage.sprite = isEnabled ? activeIcon : inactiveIcon;
			backgroundImage.sprite = isEnabled ? activeBackgroundSprite : inactiveBackgroundSprite;
		}
		
		private void SetAmount(int amount)
		{
			if (amount == _cachedAmount)
			{
				return;
			}
			// Example: a count of 0 shows the plus icon without text, and 3 shows "3" without the
			// plus; when locked, both stay hidden.
			bool hasToken = amount > 0;
			plusIcon.SetActive(!hasToken && _isUnlocked);
			amountText.gameObject.SetActive(hasToken && _isUnlocked);
			amountText.text = amount.ToString();
			_cachedAmount = amount;
		}

		public RectTransform GetHighlightArea()
		{
			return backgroundImage.rectTransform;
		}
	}
}
