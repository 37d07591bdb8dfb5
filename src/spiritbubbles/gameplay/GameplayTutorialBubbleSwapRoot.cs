using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The words of the bubble swap tutorial, shown over the highlight of the swap area. The tap
	/// goes to the highlight, and the tutorial command dismisses this once it has come; the back
	/// button does not.
	/// </summary>
	public class GameplayTutorialBubbleSwapRoot : ModalSceneRoot
	{
		public CanvasGroup canvasGroup;
		public TextMeshProUGUI label;

		public override bool RequiresDarkBackground
		{
			get { return false; }
		}

		public override void OnPostConstruct()
		{
			base.OnPostConstruct();
			label.text = L.Format(LocaKeys.GAMEPLAY_tutorial_bubble_swap);
		}

		protected override IEnumerator OpenRoutine()
		{
			canvasGroup.alpha = 0f;
			yield return canvasGroup.DOFade(1f, 0.3f).SetUpdate(true).WaitForCompletion();
		}

		protected override IEnumerator CloseRoutine()
		{
			yield return canvasGroup.DOFade(0f, 0.3f).SetUpdate(true).WaitForCompletion();
		}

		protected override bool HandleBackButton()
		{
			return true;
		}
	}
}
