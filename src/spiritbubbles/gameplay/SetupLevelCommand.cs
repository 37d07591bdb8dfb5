/*
 * Prepares a level in sequence: the background, a pause, the UI and skip-dialog scenes, then group
 * colors, the level build, and the companion, score and objective displays.
 */
using System.Collections;
using UnityEngine;

using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;


namespace alsanor.spiritbubbles.gameplay
{
	public class SetupLevelCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public Coroutine ExecuteAsync(GameplayStartParameters gameplayParameters, config.LevelConfig config)
		{
			return StartCoroutine(Run(gameplayParameters, config));
		}

		private IEnumerator Run(GameplayStartParameters gameplayParameters, config.LevelConfig config)
		{
			// Load background
			yield return _commandFactory.Get<LoadLevelBackgroundCommand>().ExecuteAsync(gameplayParameters.backgroundId);

			// pause
			_gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);
			// Load UI
			yield return _commandFactory.Get<LoadGameplayUICommand>().ExecuteAsync();

			// Loads the skip dialog scene that ShowLevelOverviewCommand later fetches with
			// SceneRoot.GetInstance.
			yield return _commandFactory.Get<LoadSceneAdditiveCommand<GameplayScrollSkipDialogRoot>>().ExecuteAsync();

			// Colors are assigned to groups before BuildLevelCommand creates the level elements.
			// The GameLogic pause added earlier is still in place when this command ends.
			_commandFactory.Get<AssignColorsToGroupsCommand>().Execute(gameplayParameters.resourceRewards);
			_commandFactory.Get<BuildLevelCommand>().Execute(gameplayParameters, config);

			// These steps run once BuildLevelCommand has filled the level and objective models.
			_commandFactory.Get<SetupCompanionCommand>().Execute(config);
			_commandFactory.Get<SetupScoreCommand>().Execute();
			_commandFactory.Get<UpdateObjectiveUICommand>().Execute();
			_commandFactory.Get<UpdateGatheredResourcesCommand>().Execute();
		}
	}
}
