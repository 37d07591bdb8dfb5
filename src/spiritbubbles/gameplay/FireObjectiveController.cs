/*
 * Turns engine signals into gameplay changes. A bubble striking an unlit flammable lights it
 * inside one state-change bracket, reports one point for a fire objective, and then has
 * EvaluateRoomCompletionCommand check the room. Flammables and delimiters that reach the bottom
 * sensor only have their views destroyed.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A bubble that hits an unlit flammable lights it, which counts for the fire objective; once
	/// every flammable of the room in play is lit the room is done and the next opens.
	/// Flammables and delimiters that reach the level bottom are destroyed.
	/// </summary>
	public class FireObjectiveController : BaseCommandController
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public ObjectivesModel _objectivesModel { private get; set; }
		[Inject] public GameplaySignals _gameplaySignals { private get; set; }
		[Inject] public IFireObjectiveEngine _fireObjectiveEngine { private get; set; }
		[Inject] public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			// Each listener added here is removed in OnDeconstruct, so the handlers stop firing
			// once the controller is torn down.
			_fireObjectiveEngine.FlammableHitByBubbleSignal.AddListener(HandleFlammableHitByBubble);
			_levelBottomSensorEngine.FlammableTriggerSignal.AddListener(HandleFlammableReachedLevelBottom);
			_levelBottomSensorEngine.DelimiterTriggerSignal.AddListener(HandleDelimiterReachedLevelBottom);
		}

		protected override void OnDeconstruct()
		{
			_fireObjectiveEngine.FlammableHitByBubbleSignal.RemoveListener(HandleFlammableHitByBubble);
			_levelBottomSensorEngine.FlammableTriggerSignal.RemoveListener(HandleFlammableReachedLevelBottom);
			_levelBottomSensorEngine.DelimiterTriggerSignal.RemoveListener(HandleDelimiterReachedLevelBottom);
		}

		private void HandleFlammableHitByBubble(FireObjectiveFlammableData flammable, BubbleData bubble)
		{
			// A flammable counts once: later hits after it is lit, by the same bubble or others,
			// change nothing.
			if (flammable.isLit)
			{
				return;
			}
			// The bracket makes the lighting, and whatever the room check changes, reach listeners
			// as a single gameplayStateChangedSignal when the outermost bracket closes.
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			flammable.isLit = true;
			_fireObjectiveEngine.ChangeFlammableLitStatus(flammable, true);
			_gameplayStateModel.isDirty = true;
			if (_objectivesModel.objectiveType == ObjectiveType.Fire)
			{
				_gameplaySignals.updateObjectiveSignal.Dispatch(new GameplaySignals.UpdateObjectiveSignal.Data
				{
					type = ObjectiveType.Fire,
					amount = 1
				});
			}
			// Runs after the flag is set, so the flammable just hit already counts as lit.
			GetCommand<EvaluateRoomCompletionCommand>().Execute();
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private void HandleFlammableReachedLevelBottom(FireObjectiveFlammableData flammable)
		{
			_fireObjectiveEngine.DestroyFlammable(flammable);
		}

		private void HandleDelimiterReachedLevelBottom(FireObjectiveDelimiterData delimiter)
		{
			_fireObjectiveEngine.DestroyDelimiter(delimiter);
		}
	}
}
