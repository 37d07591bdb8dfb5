/*
 * Opens the gameplay pause dialog under a Player pause reason and acts on the user's choice once
 * it closes. Continue removes that reason so gameplay resumes; Quit and Restart compile the
 * results, track the round end, then leave gameplay for the city or reload the level, leaving the
 * Player pause in place. While Player is the current pause reason, a further request does nothing.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ShowGameplayPauseDialogCommand : AsyncCommand
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public PauseModel _pauseModel { private get; set; }
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public ObjectivesModel _objectivesModel { private get; set; }

		protected override IEnumerator Run()
		{
			if(_pauseModel.CurrentPauseReason == PauseReason.Player)
			{
				// There's already a pause dialog showing
				yield break;
			}

			// Pushed before the dialog is shown, so the update engine and gameplay tweens are
			// paused while it is open.
			_gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.Player);

			ShowModalDialogCommand<GameplayPauseDialogRoot, GameplayPauseDialogRoot.UserAction> command = _commandFactory.Get<ShowModalDialogCommand<GameplayPauseDialogRoot, GameplayPauseDialogRoot.UserAction>>();
			// The delegate receives the created dialog root and configures it with the tier path
			// and the objective type and goal.
			yield return command.ExecuteAsync(delegate(GameplayPauseDialogRoot root)
			{
				root.Configure(_levelModel.gameplayParameters.tierPath, _objectivesModel.objectiveType, _objectivesModel.goal);
			});

			if (command.UserAction == GameplayPauseDialogRoot.UserAction.Continue)
			{
				_gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.Player);
			}
			else
			{
				// Results are compiled once and reused both for tracking and for the leave
				// command.
				GameplayResultsParameters resultsParameters = _commandFactory.Get<CompileGameplayResultsCommand>().Execute();
				TrackQuitOrCancel(resultsParameters);
				if (command.UserAction == GameplayPauseDialogRoot.UserAction.Quit)
				{
					_commandFactory.Get<LeaveGameplayCommand>().Execute(LeaveGameplayCommand.Action.GoToCity, resultsParameters);
				}
				else if (command.UserAction == GameplayPauseDialogRoot.UserAction.Restart)
				{
					_commandFactory.Get<LeaveGameplayCommand>().Execute(LeaveGameplayCommand.Action.Restart, resultsParameters);
				}
				else
				{
					throw new UnityEngine.UnityException("Unknown action: " + command.UserAction);
				}
				yield break;
			}
		}

		private void TrackQuitOrCancel(GameplayResultsParameters resultsParameters)
		{
			_commandFactory.Get<TrackEndRoundCommand>().Execute(resultsParameters);
		}
	}
}
