using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The first tutorial of all: it tells the player to aim, with a hand sliding along again and
	/// again, and goes once the player taps.
	/// </summary>
	public class GameplayTutorialAimHereRoot : ModalSceneRoot
	{
		public CanvasGroup canvasGroup;
		public TextMeshProUGUI label;
		public Button continueButton;
		public Transform hand;

		private Tween _handTween;

		public override bool RequiresDarkBackground
		{
			get { return false; }
		}

		public override void OnPostConstruct()
		{
			base.OnPostConstruct();
			label.text = L.Format(LocaKeys.GAMEPLAY_tutorial_aim_here);
			continueButton.onClick.AddListener(HandleContinueClick);
		}

		protected override IEnumerator OpenRoutine()
		{
			// The hand slides sideways, over and over, for as long as the tutorial is shown.
			_handTween = hand.DOLocalMoveX(hand.localPosition.x + 150f, 1f).SetEase(Ease.InOutSine).SetLoops(-1).SetUpdate(true);
			canvasGroup.alpha = 0f;
			yield return canvasGroup.DOFade(1f, 0.3f).SetUpdate(true).WaitForCompletion();
		}

		protected override IEnumerator CloseRoutine()
		{
			yield return canvasGroup.DOFade(0f, 0.3f).SetUpdate(true).WaitForCompletion();
			_handTween.Kill();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			continueButton.onClick.RemoveListener(HandleContinueClick);
			if (_handTween != null)
			{
				_handTween.Kill();
			}
		}

		private void HandleContinueClick()
		{
			Dismiss();
		}
	}
}
