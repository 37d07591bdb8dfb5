/*
 * Shared modal state: the backdrop, loaded once, and the open dialogs in a list whose last entry
 * is on top.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ModalDialogModel
	{
		public ModalDialogBackgroundRoot backgroundRoot;

		public List<ModalDialogItem> dialogStack = new List<ModalDialogItem>();

		public ModalDialogModel()
		{
		}

		/// <summary>
		/// Null when no dialog is open.
		/// </summary>
		public ModalDialogItem TopDialog => dialogStack.Count > 0 ? dialogStack[dialogStack.Count - 1] : null;
	}

	public class ModalDialogItem
	{
		/// <summary>
		/// 0 for the first dialog, otherwise the previous top's value plus one.
		/// </summary>
		public int    zIndex;
		public IModalSceneRoot root;
		public string name;

		public ModalDialogItem()
		{
		}
	}
}
