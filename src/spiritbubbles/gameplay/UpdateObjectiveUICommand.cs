/*
 * Sends the objective type, current progress and goal through the UI signal so the progress
 * display can refresh.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class UpdateObjectiveUICommand: BaseCommand
	{
		[Inject] public ObjectivesModel _objectivesModel { private get; set; }
		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
		public void Execute()
		{
			_gameplayUISignals.toUI.updateObjectiveProgress.Dispatch(_objectivesModel.objectiveType, _objectivesModel.progress, _objectivesModel.goal);
		}
	}
}
