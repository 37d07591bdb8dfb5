using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The button of the bomb rush boost, shown in place of the cannon: pressing it asks for the
	/// rush, and its activation animation plays while the bombs come.
	/// </summary>
	public class BombRushButtonEngine : BaseEngine, IBombRushButtonEngine
	{
		public Button activationButton;
		public float activationAnimationDuration = 1.2f;

		public BombRushButtonEngine()
		{
			RequestActivationSignal = new ButtonSignal();
		}

		public ButtonSignal RequestActivationSignal { get; private set; }

		private void Awake()
		{
			activationButton.onClick.AddListener(HandleActivationButtonClicked);
			activationButton.gameObject.SetActive(false);
		}

		private void OnDestroy()
		{
			activationButton.onClick.RemoveListener(HandleActivationButtonClicked);
		}

		public void Show()
		{
			activationButton.transform.localScale = Vector3.one;
			activationButton.interactable = true;
			activationButton.gameObject.SetActive(true);
		}

		public void Hide()
		{
			activationButton.transform.DOKill();
			activationButton.gameObject.SetActive(false);
		}

		public Coroutine PlayActivationAnimation()
		{
			return StartCoroutine(ActivationAnimationRoutine());
		}

		private IEnumerator ActivationAnimationRoutine()
		{
			// Pressed once is enough: the button takes no more presses while it animates.
			activationButton.interactable = false;
			yield return activationButton.transform
				.DOPunchScale(Vector3.one * 0.3f, activationAnimationDuration)
				.SetId(TweenCategory.GAMEPLAY)
				.WaitForCompletion();
		}

		private void HandleActivationButtonClicked()
		{
			if (activationButton.interactable)
			{
				RequestActivationSignal.Dispatch();
			}
		}
	}
}
