/*
 * Shows one modal dialog scene and waits until it is dismissed. It loads the backdrop on first use
 * and loads the dialog additively. It pushes the dialog on the ModalDialogModel stack, suspending
 * the previous top, then opens it and waits for input. Afterwards it pops the dialog, resumes or
 * dismisses the one beneath, closes and destroys it. Input is locked while opening and closing but
 * not while waiting, and UserAction is valid only once the returned coroutine ends.
 */
using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShowModalDialogCommand<TDialogRoot, TUserAction> : BaseAsyncCommand where TDialogRoot : ModalSceneRoot<TUserAction>
	{
		public ShowModalDialogCommand()
		{
		}

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		[Inject]
		public ModalDialogModel _modalDialogModel { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		/// <summary>
		/// Written as the routine's last step; until then it holds the type's default.
		/// </summary>
		public TUserAction UserAction { get; private set; }

		public Coroutine ExecuteAsync(Action<TDialogRoot> beforeShowCallback = null)
		{
			return StartCoroutine(WaitForDismissRoutine(beforeShowCallback));
		}

		IEnumerator WaitForDismissRoutine(Action<TDialogRoot> beforeShowCallback = null)
		{
			var dialogName = $"Show Modal: {typeof(TDialogRoot).Name}";
			SBDebug.AddBreadcrumb(dialogName);

			var blockToken = _blockInputEngine.LockInput(dialogName);

			// The backdrop is loaded once and cached in the shared model for all later dialogs.
			if (!_modalDialogModel.backgroundRoot)
			{
				var loadBackgroundCommand = _commandFactory.Get<LoadSceneAdditiveCommand<ModalDialogBackgroundRoot>>();

				yield return loadBackgroundCommand.ExecuteAsync();
				_modalDialogModel.backgroundRoot = loadBackgroundCommand.LoadedSceneRoot;
				_modalDialogModel.backgroundRoot.Initialize();
			}

			var loadDialogCommand = _commandFactory.Get<LoadSceneAdditiveCommand<TDialogRoot>>();

			yield return loadDialogCommand.ExecuteAsync();

			var root    = loadDialogCommand.LoadedSceneRoot;
			var newItem = AddDialogToStack(root);

			// Runs after stacking and z-ordering but before Open, so callers can configure the
			// dialog before it appears.
			if (beforeShowCallback != null)
			{
				beforeShowCallback(root);
			}
			yield return root.Open();
			// Unlocked before waiting so the user can use the dialog.
			_blockInputEngine.UnlockInput(blockToken);

			// Skips the wait if the dialog was already dismissed during setup or opening.
			if (!root.IsDismissed())
			{
				yield return root.WaitForInput();
			}
			BlockInputToken closeBlockToken = _blockInputEngine.LockInput("close " + dialogName);
			// Popped before the close animation, so the dialog beneath starts resuming while this
			// one closes.
			RemoveDialogFromStack(newItem);

			// A dialog marked to dismiss on resume skips its close animation and is destroyed at
			// once.
			if (!root.ShouldDismissOnResume)
			{
				yield return root.Close();
			}
			UnityEngine.Object.Destroy(root.gameObject);
			_blockInputEngine.UnlockInput(closeBlockToken);

			UserAction = root.userAction;
		}

		ModalDialogItem AddDialogToStack(TDialogRoot root)
		{
			// suspend the current top most item IF there is one
			if (_modalDialogModel.dialogStack.Count > 0)
			{
				_modalDialogModel.dialogStack[_modalDialogModel.dialogStack.Count - 1].root.Suspend();
			}
			// TopDialog is read before the Add, so with dialogs at 0 and 1 open the new one gets
			// 2.
			var newItem = new ModalDialogItem
			                    {
				                    root   = root,
				                    zIndex = _modalDialogModel.TopDialog != null ? _modalDialogModel.TopDialog.zIndex + 1 : 0,
				                    name   = root.GetType().Name
			                    };
			_modalDialogModel.dialogStack.Add(newItem);
			root.SetZIndex(newItem.zIndex);

			// The backdrop follows the new top dialog's need for a dark background.
			_modalDialogModel.backgroundRoot.SetVisible(root.RequiresDarkBackground);

			return newItem;
		}

		void RemoveDialogFromStack(ModalDialogItem item)
		{
			// Removed by reference, so the others keep their order even if this item is not on
			// top.
			_modalDialogModel.dialogStack.Remove(item);

			if (_modalDialogModel.dialogStack.Count > 0)
			{
				var currentTopItem = _modalDialogModel.dialogStack[_modalDialogModel.dialogStack.Count - 1];
				// A dialog beneath that asked to be dismissed on resume is dismissed instead of
				// shown again, and the backdrop is left as it is.
				if (currentTopItem.root.ShouldDismissOnResume)
				{
					currentTopItem.root.ResumeAndDismiss();
				}
				else
				{
					_modalDialogModel.backgroundRoot.SetVisible(currentTopItem.root.RequiresDarkBackground);
					currentTopItem.root.Resume();
				}
			}
			else
			{
				_modalDialogModel.backgroundRoot.SetVisible(false);
			}
		}
	}

	/// <summary>
	/// Shorthand for dialogs whose result is DefaultModalUserAction.
	/// </summary>
	public class ShowModalDialogCommand<TDialogRoot> : ShowModalDialogCommand<TDialogRoot, DefaultModalUserAction> where TDialogRoot : ModalSceneRoot<DefaultModalUserAction>
	{
	}
}
