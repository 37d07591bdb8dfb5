/*
 * Dialog base whose open, suspend, resume and close steps each play a DOTween sequence on unscaled
 * time and wait for it. Subclasses change the look by overriding the Create methods, since the
 * routines are sealed. The non-generic variant fixes the result type to DefaultModalUserAction and
 * maps the back button and parameterless Dismiss to Ok.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
	public abstract class AnimatedModalSceneRoot<TUserAction> : ModalSceneRoot<TUserAction>
	{
		public CanvasGroup canvasGroup;

		protected AnimatedModalSceneRoot()
		{
		}

		protected sealed override IEnumerator OpenRoutine()
		{
			canvasGroup.alpha = 0f;
			yield return null;

			// Set back to 1 before the sequence is built because From() tweens end at the current
			// value, so the fade runs from 0 to 1.
			canvasGroup.alpha = 1f;
			yield return CreateOpenSequence().WaitForCompletion();
		}

		protected sealed override IEnumerator SuspendRoutine()
		{
			yield return CreateSuspendSequence().WaitForCompletion();
		}

		protected sealed override IEnumerator ResumeRoutine()
		{
			yield return CreateResumeSequence().WaitForCompletion();
		}

		protected sealed override IEnumerator CloseRoutine()
		{
			yield return CreateCloseSequence().WaitForCompletion();
		}

		protected virtual Sequence CreateOpenSequence()
		{
			// Fades in from 0 and moves from local y 500 down to the current y with an OutBack
			// overshoot, playing the menu-open sound at time 0.
			return DOTween.Sequence()
				.SetRecyclable(true)
				.SetAutoKill(true)
				.SetUpdate(true)
				.Insert(0,   canvasGroup.DOFade(0f, 0.3f).From())
				.Insert(0,   canvasGroup.transform.DOLocalMoveY(500, 0.3f).From().SetEase(Ease.OutBack))
				.InsertCallback(0, () => AudioEngine.Instance.PlaySFX(Sounds.UI.MENU_OPEN));
		}

		protected virtual Sequence CreateCloseSequence()
		{
			// Moves to the absolute local y 500 while fading out, both over 0.3 s.
			return DOTween.Sequence()
				.SetRecyclable(true)
				.SetAutoKill(true)
				.SetUpdate(true)
				.Insert(0, canvasGroup.DOFade(0f, 0.3f))
				.Insert(0, canvasGroup.transform.DOLocalMoveY(500, 0.3f).SetEase(Ease.InBack));
		}

		protected virtual Sequence CreateSuspendSequence()
		{
			// Drops to local y -500 in 0.1 s; resume brings it back to y 0, not to its earlier y.
			return DOTween.Sequence()
				.SetRecyclable(true)
				.SetAutoKill(true)
				.SetUpdate(true)
				.Insert(0, canvasGroup.DOFade(0f, 0.1f))
				.Insert(0, canvasGroup.transform.DOLocalMoveY(-500, 0.1f));
		}

		protected virtual Sequence CreateResumeSequence()
		{
			// Waits 0.2 s, then restores alpha and y 0 over 0.1 s, 0.3 s in all.
			return DOTween.Sequence()
				.SetRecyclable(true)
				.SetAutoKill(true)
				.SetUpdate(true)
				.Insert(.2f, canvasGroup.DOFade(1f, 0.1f))
				.Insert(.2f, canvasGroup.transform.DOLocalMoveY(0, 0.1f));
		}
	}

	public abstract class AnimatedModalSceneRoot : AnimatedModalSceneRoot<DefaultModalUserAction>
	{
		protected AnimatedModalSceneRoot()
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
		/// The back button dismisses with Ok and reports the press as handled.
		/// </summary>
		protected override bool HandleBackButton()
		{
			Dismiss();
			return true;
		}
	}
}
