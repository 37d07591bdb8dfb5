using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Root of a dialog scene: it opens, waits until the player dismisses it with a user action,
	/// and closes. While open it takes the device's back button.
	/// </summary>
	public abstract class ModalSceneRoot<TUserAction> : SceneRoot, IModalSceneRoot, IBackButtonHandler
	{
		/// <summary>
		/// Dialog canvases sort from here up, above the scenes' own canvases.
		/// </summary>
		public const int CANVAS_Z_INDEX_OFFSET = 100;

		public TUserAction userAction;

		bool _isDismissed;
		bool _shouldDismissOnResume;

		public virtual bool RequiresDarkBackground
		{
			get { return true; }
		}

		public bool ShouldDismissOnResume
		{
			get { return _shouldDismissOnResume; }
		}

		public void Dismiss(TUserAction action)
		{
			userAction = action;
			_isDismissed = true;
		}

		/// <summary>
		/// Used while another dialog covers this one: it is dismissed as soon as it comes back on
		/// top.
		/// </summary>
		public void DismissOnResume(TUserAction action)
		{
			userAction = action;
			_shouldDismissOnResume = true;
		}

		public void ResumeAndDismiss()
		{
			Dismiss(userAction);
		}

		public bool IsDismissed()
		{
			return _isDismissed;
		}

		public Coroutine WaitForInput()
		{
			return StartCoroutine(WaitForInputRoutine());
		}

		IEnumerator WaitForInputRoutine()
		{
			while (!_isDismissed)
			{
				yield return null;
			}
		}

		/// <summary>
		/// Dialogs stack by z index: a higher index draws over a lower one.
		/// </summary>
		public void SetZIndex(int index)
		{
			foreach (var canvas in GetComponentsInChildren<Canvas>(true))
			{
				canvas.sortingOrder = CANVAS_Z_INDEX_OFFSET + index;
			}
		}

		public Coroutine Open()
		{
			BackButtonHandler.PushBackButtonHandler(this);
			return StartCoroutine(OpenRoutine());
		}

		public Coroutine Suspend()
		{
			return StartCoroutine(SuspendRoutine());
		}

		public Coroutine Resume()
		{
			return StartCoroutine(ResumeRoutine());
		}

		public Coroutine Close()
		{
			BackButtonHandler.PopBackButtonHandler(this);
			return StartCoroutine(CloseRoutine());
		}

		protected virtual IEnumerator OpenRoutine()
		{
			yield break;
		}

		protected virtual IEnumerator SuspendRoutine()
		{
			yield break;
		}

		protected virtual IEnumerator ResumeRoutine()
		{
			yield break;
		}

		protected virtual IEnumerator CloseRoutine()
		{
			yield break;
		}

		public void OnBackButton()
		{
			HandleBackButton();
		}

		/// <summary>
		/// Returns whether the dialog took the back button; by default it does nothing.
		/// </summary>
		protected virtual bool HandleBackButton()
		{
			return false;
		}

		protected virtual void OnDestroy()
		{
			BackButtonHandler.PopBackButtonHandler(this);
		}
	}

	/// <summary>
	/// Variant using DefaultModalUserAction, where Dismiss and the back button both report Ok.
	/// </summary>
	public abstract class ModalSceneRoot : ModalSceneRoot<DefaultModalUserAction>
	{
		public void Dismiss()
		{
			Dismiss(DefaultModalUserAction.Ok);
		}

		protected override bool HandleBackButton()
		{
			Dismiss();
			return true;
		}
	}
}
