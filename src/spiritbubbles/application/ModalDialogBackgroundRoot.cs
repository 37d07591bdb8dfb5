/*
 * Dim backdrop behind modal dialogs that fades over 0.3 s on unscaled time. Initialize must run
 * once after loading so it starts transparent and inactive.
 */
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ModalDialogBackgroundRoot : SceneRoot
	{
		public CanvasGroup canvasGroup;

		public ModalDialogBackgroundRoot()
		{
		}

		public void Initialize()
		{
			canvasGroup.alpha = 0f;
			gameObject.SetActive(false);
		}

		public void SetVisible(bool isVisible)
		{
			// Stops a running fade, so a hide followed at once by a show cannot be deactivated
			// when the old fade completes.
			canvasGroup.DOKill();
			if (isVisible)
			{
				gameObject.SetActive(true);
				canvasGroup.DOFade(1f, .3f).SetUpdate(true);
			}
			else
			{
				// Deactivated only after the fade-out ends, so the backdrop stays visible while
				// fading.
				canvasGroup.DOFade(0f, .3f).OnComplete(() =>
				                                       {
					                                       gameObject.SetActive(false);
				                                       })
				           .SetUpdate(true);
			}
		}
	}
}
