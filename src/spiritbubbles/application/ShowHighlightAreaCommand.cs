/*
 * Opens a HighlightAreaRoot through ShowNonModalTutorialSceneCommand. The root is configured with
 * the given data and gets a sorting order derived from the modal dialog stack.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application {

	public class ShowHighlightAreaCommand : BaseAsyncCommand {
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ModalDialogModel _modalDialogModel { private get; set; }

		public Coroutine ExecuteAsync (HighlightAreaRoot.Data data)
		{
			return StartCoroutine (Run(data));
		}

		IEnumerator Run (HighlightAreaRoot.Data data)
		{
			// Show highlight
			var cmd = _commandFactory.Get<ShowNonModalTutorialSceneCommand<HighlightAreaRoot>> ();
			yield return cmd.ExecuteAsync(root => {
				root.Configure(data);

				root.SetZIndex(CalculateZIndex());
			});
		}

		int CalculateZIndex ()
		{
			var modalCanvasZIndexOffset = ModalSceneRoot<DefaultModalUserAction>.CANVAS_Z_INDEX_OFFSET; 

			// With a top dialog at zIndex 3, the highlight sorts at the offset plus 4, just above
			// that dialog; with no top dialog, it sorts one below the offset.
			var topDialog = _modalDialogModel.TopDialog;
			if (topDialog != null)
				return modalCanvasZIndexOffset + _modalDialogModel.TopDialog.zIndex + 1;

			return modalCanvasZIndexOffset - 1; // for now hard code z-index of non-modal dialogs as one below the rest
		}

	}

}
