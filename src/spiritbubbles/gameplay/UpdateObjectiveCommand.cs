/*
 * Adds a non-negative delta to the current objective's progress and marks the gameplay state
 * dirty. An update whose type differs from the current objective throws.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class UpdateObjectiveCommand : BaseCommand
	{
		[Inject] public ObjectivesModel _objectivesModel { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }

		public void Execute(ObjectiveType type, int delta)
		{
			if(type != _objectivesModel.objectiveType)
				throw new UnityException("Trying to update current objective with a wrong update type: " + type);
			// Negative deltas become zero, so progress never drops here.
			if (delta < 0) delta = 0;
			int newProgress = _objectivesModel.progress + delta;
			// Only balloon progress is capped at the goal: progress 8, goal 10 and delta 5 give
			// 10.
			if (_objectivesModel.objectiveType == ObjectiveType.Balloon) newProgress = Mathf.Clamp(newProgress, 0, _objectivesModel.goal);
			_objectivesModel.progress = newProgress;
			_gameplayStateModel.isDirty = true;
		}
	}
}
