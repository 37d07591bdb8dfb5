/*
 * Dialog variant whose opening unfolds the popup background. The background height is cut to 100,
 * grows to half its designed height, then to full with an overshoot, while the content fades in
 * later. Only opening differs; close, suspend and resume are inherited.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.foundation
{
	public abstract class AnimatedUnfoldingModalSceneRoot<TUserAction> : AnimatedModalSceneRoot<TUserAction>
	{
		/// <summary>
		/// Used as the background's second growth phase length and as both the delay and the length
		/// of the content fade.
		/// </summary>
		protected const float CONTENT_START_TIME = 0.2f;

		public Image       popupBackground;
		public CanvasGroup contentCanvasGroup;

		protected AnimatedUnfoldingModalSceneRoot()
		{
		}

		protected override Sequence CreateOpenSequence()
		{
			// The designed size and y are read before the height is cut to 100, so the targets are
			// the scene's layout values.
			var backgroundStartSize = popupBackground.rectTransform.sizeDelta;
			var backgroundStartY = popupBackground.rectTransform.localPosition.y;
			popupBackground.rectTransform.sizeDelta = new UnityEngine.Vector2(popupBackground.rectTransform.sizeDelta.x, 100);
			// Traced for a 400-high background at y 0: height goes 100 to 200 while y rises to 100
			// during 0–0.1 s, then height reaches 400 and y returns to 0 by 0.3 s.
			return DOTween.Sequence()
				.SetRecyclable(true)
				.SetAutoKill(true)
				.SetUpdate(true)
				.InsertCallback(0,
				                () => AudioEngine.Instance.PlaySFX(Sounds.UI.MENU_OPEN))
				.Insert(0,
				        CreateOpenContentSequence())
				.Insert(0.0f,
				        popupBackground.rectTransform.DOSizeDelta(new UnityEngine.Vector2(backgroundStartSize.x, backgroundStartSize.y * 0.5f), 0.1f))
				.Insert(0.0f,
				        popupBackground.rectTransform.DOLocalMoveY(backgroundStartY + backgroundStartSize.y * 0.25f, 0.1f))
				.Insert(0.1f,
				        popupBackground.rectTransform.DOSizeDelta(new UnityEngine.Vector2(backgroundStartSize.x, backgroundStartSize.y), CONTENT_START_TIME).SetEase(Ease.OutBack))
				.Insert(0.1f,
				        popupBackground.rectTransform.DOLocalMoveY(backgroundStartY, CONTENT_START_TIME).SetEase(Ease.OutBack));
		}

		protected virtual Sequence CreateOpenContentSequence()
		{
			// The nested sequence is inserted at 0, so the content fades from 0 to its current
			// alpha from 0.2 s to 0.4 s, after the background settles.
			return DOTween.Sequence().Insert(CONTENT_START_TIME, contentCanvasGroup.DOFade(0, CONTENT_START_TIME).From());
		}
	}

	public abstract class AnimatedUnfoldingModalSceneRoot : AnimatedUnfoldingModalSceneRoot<DefaultModalUserAction>
	{
		protected AnimatedUnfoldingModalSceneRoot()
		{
		}

		public void Dismiss()
		{
			Dismiss(DefaultModalUserAction.Ok);
		}

		public void DismissOnResume()
		{
			DismissOnResume(DefaultModalUserAction.Ok);
		}

		/// <summary>
		/// Same back-button handling as the non-unfolding variant: dismiss with Ok and report
		/// handled.
		/// </summary>
		protected override bool HandleBackButton()
		{
			Dismiss();
			return true;
		}
	}
}
