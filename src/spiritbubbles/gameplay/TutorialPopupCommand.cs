using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Shows the tutorial popup of the given type and finishes when the player closes it; the
	/// game stays paused (PauseReason.Tutorial) while it is open.
	/// </summary>
	public class TutorialPopupCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public Coroutine ExecuteAsync(TutorialPopupType popupType)
		{
			return StartCoroutine(Run(popupType));
		}

		private IEnumerator Run(TutorialPopupType popupType)
		{
			_gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.Tutorial);

			yield return _commandFactory.Get<ShowModalDialogCommand<GameplayTutorialPopupRoot>>().ExecuteAsync(root =>
			{
				root.SetupForPopupType(popupType);
			});

			_gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.Tutorial);
		}
	}
}
