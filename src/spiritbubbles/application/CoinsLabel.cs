using System;
using System.Collections;
using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using Debug = UnityEngine.Debug;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Shows the coin balance, polled every frame from the inventory, and can run a count
	/// animation.
	/// </summary>
	public class CoinsLabel : MonoBehaviour
	{
		private TextMeshProUGUI _label;

		public Sprite coinsSprite;

		/// <summary>
		/// Starts at -1 so the first update always writes the label, even for zero coins.
		/// </summary>
		private int _coinsDisplayed = -1;

		private IUserInventoryReadonly _inventory;
		private Coroutine _updateCoroutine;

		protected void Awake()
		{
			_label = GetComponent<TextMeshProUGUI>();
		}

		private void UpdateCoinsInternal(int coins)
		{
			if (coins != _coinsDisplayed)
			{
				_label.text = L.FormatNumber(coins);
				_coinsDisplayed = coins;
			}
		}

		public void SetupWithUserInventory(IUserInventoryReadonly inventory)
		{
			_inventory = inventory;
			StartUpdateCoroutine();
		}

		private IEnumerator UpdateCoinsRoutine()
		{
			while (true)
			{
				UpdateCoinsInternal(_inventory.GetCoins());
				yield return null;
			}
		}

		private void StopUpdateCoroutine()
		{
			if (_updateCoroutine != null)
			{
				StopCoroutine(_updateCoroutine);
				_updateCoroutine = null;
			}
		}

		private void StartUpdateCoroutine()
		{
			StopUpdateCoroutine();
			_updateCoroutine = StartCoroutine(UpdateCoinsRoutine());
		}

		public Coroutine CountUpCoins(int amount, Vector2 origin)
		{
			return StartCoroutine(CountUpCoinsRoutine(amount, origin));
		}

		/// <summary>
		/// Spawns flying coin icons, then animates the label for 0.5 unscaled seconds, then resumes
		/// polling.
		/// </summary>
		private IEnumerator CountUpCoinsRoutine(int amount, Vector2 origin)
		{
			//Stop listening to actual coins and only update manually
			StopUpdateCoroutine();

			//black magic, don't judge
			if (amount != 0)
			{
				int absAmount = Math.Abs(amount);
				// At most five icons fly, however large the amount; e.g. 3 coins gives 3 icons,
				// 500 gives 5.
				float numSpawn = Math.Min(absAmount, 5);

				for (int i = 0; i < numSpawn; i++)
				{
					Vector2 fromPosition = origin;
					Vector3 toPosition = transform.position;

					int screenWidth = Screen.width;

					// Each icon starts up to 10% of screen width away from the origin in a random
					// direction.
					Vector2 deviation = UnityEngine.Random.Range(0f, screenWidth * 0.1f)
					                    * UnityEngine.Random.insideUnitCircle.normalized;
					fromPosition += deviation;

					// Staggers icons by 70 ms each plus up to 200 ms of jitter, e.g. the third
					// icon waits 0.14 to 0.34 s.
					float delay = 0.07f * i + UnityEngine.Random.Range(0f, 0.2f);

					//swap so the coins are going the opposite direction
					if (amount < 0)
					{
						var temp = toPosition;
						toPosition = fromPosition;
						fromPosition = temp;
					}

					//now spawn the coins
					SceneRoot.GetInstance<FlyingIconOverlayRoot>()
						.AnimateIcon(coinsSprite, fromPosition, toPosition, 0.5f, delay);
				}
			}

			//do the acutal count up/down
			float delta = 0f;

			while (delta < 0.5f)
			{
				// Unscaled time keeps the animation running when the game's time scale is zero.
				delta += Time.unscaledDeltaTime;
				float t = Mathf.Clamp01(delta / 0.5f);

				int actualCoins = _inventory.GetCoins();
				// The amount still hidden shrinks from amount to zero, so the label goes from the
				// old balance to the new one.
				int displayedCoins = actualCoins - Mathf.RoundToInt(Mathf.Lerp(amount, 0, t));

				UpdateCoinsInternal(displayedCoins);
				yield return null;
			}

			//resume to normal
			StartUpdateCoroutine();
		}
	}
}
