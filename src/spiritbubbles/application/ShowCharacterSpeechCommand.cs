/*
 * Shows a character speech dialog through ShowNonModalTutorialSceneCommand, configuring it and
 * setting sorting order 500 before it opens. The returned coroutine finishes only after the dialog
 * is dismissed and destroyed.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShowCharacterSpeechCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ModalDialogModel _modalDialogModel { private get; set; }

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }


		public Coroutine ExecuteAsync(CharacterType characterType, string text)
		{
			return StartCoroutine(Run(characterType, text));
		}

		IEnumerator Run(CharacterType characterType, string text)
		{
			// Show dialog
			var showNonModalTutorialSceneCommand = _commandFactory.Get<ShowNonModalTutorialSceneCommand<CharacterSpeechRoot>>();
			// The callback runs after the scene loads and before Open, so the typewriter reveal
			// starts as the fade-in begins.
			yield return showNonModalTutorialSceneCommand.ExecuteAsync(root => {
				CharacterSpeechRoot.Data data = new CharacterSpeechRoot.Data() {
					characterType = characterType,
					text          = text
				};
				root.Configure(data);

				root.SetZIndex(CharacterSpeechRoot.CANVAS_Z_INDEX);
			});
		}
	}
}
