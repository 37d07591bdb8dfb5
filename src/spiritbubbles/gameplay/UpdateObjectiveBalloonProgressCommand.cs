/*
 * Turns an absolute balloon height into a progress delta against the stored progress, and
 * dispatches it as a Balloon objective update.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class UpdateObjectiveBalloonProgressCommand : BaseCommand
	{
		[Inject] public GameplaySignals _gameplaySignals { private get; set; }
		[Inject] public ObjectivesModel _objectivesModel { private get; set; }

		public void Execute(int height)
		{
			// Height 5 with progress 3 gives 2; a height at or below progress gives zero or a
			// negative amount.
			int delta = height - _objectivesModel.progress;
			_gameplaySignals.updateObjectiveSignal.Dispatch(new GameplaySignals.UpdateObjectiveSignal.Data
			{
				type = ObjectiveType.Balloon,
				amount = delta
			});
		}
	}
}
