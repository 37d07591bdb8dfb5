/*
 * Runs the level's automatic upward scroll as a state machine. The state lives in LevelScrollModel
 * and moves forward on every update tick. In NotTriggered an idle timer counts up, and after
 * TIME_IDLE_BEFORE_SCROLLING the level starts Moving. A relevant object reported in the scroll
 * sensors resets the timer and switches to Triggered, where the engine slows down. Which objects
 * count depends on the objective type. After NOT_TRIGGERED_TIME_THRESHOLD with no report, the
 * state returns to NotTriggered. Reaching the level top moves to ReachedCeiling, and every stop of
 * the engine fires ScrollComplete logic triggers.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// State shared with anything that injects it. The screen and culling top values are refreshed
	/// on every tick, whatever the state.
	/// </summary>
	public class LevelScrollModel
	{
		public LevelScrollState state = LevelScrollState.NotTriggered;
		/// <summary>
		/// Seconds since the last sensor report. It grows in both NotTriggered and Triggered and is
		/// not reset between the two.
		/// </summary>
		public float notTriggeredTime;
		public float currentScreenTopY;
		public float currentCullingTopY;
	}

	public class LevelScrollController : BaseController
	{
		[Inject] public LevelScrollModel _levelScrollModel { private get; set; }
		[Inject] public ObjectivesModel _objectivesModel { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public ILevelScrollEngine _levelScrollEngine { private get; set; }
		[Inject] public IUpdateEngine _updateEngine { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		#region Const

		private const float TIME_IDLE_BEFORE_SCROLLING = 1f;
		/// <summary>
		/// Example: the timer is not reset when Triggered returns to NotTriggered. It continues
		/// from about 0.3, so scrolling resumes about 0.7 s later, not a full second.
		/// </summary>
		private const float NOT_TRIGGERED_TIME_THRESHOLD = 0.3f;

		#endregion

		protected override void OnPostConstruct()
		{
			_updateEngine.UpdateSignal.AddListener(HandleUpdate);
			_levelScrollEngine.GridNodeStaysInTriggerSignal.AddListener(HandleGridNodeStaysInTrigger);
			_levelScrollEngine.ObjectiveBalloonStaysInTriggerSignal.AddListener(HandleObjectiveBalloonStaysInLevelScrollTrigger);
			_levelScrollEngine.DelimiterStaysInTriggerSignal.AddListener(HandleDelimiterStaysInLevelScrollTrigger);
			_levelScrollEngine.MineCartStaysInTriggerSignal.AddListener(HandleMineCartStaysInLevelScrollTrigger);
			_levelScrollEngine.GameplayStoryElementStaysInTriggerSignal.AddListener(HandleGameplayStoryElementStaysInTrigger);
			_levelScrollEngine.ReachedLevelTopSignal.AddListener(HandleLevelScrollReachedLevelTop);
			_levelScrollEngine.StoppedScrollingSignal.AddListener(HandleLevelStoppedScrolling);
		}

		protected override void OnDeconstruct()
		{
			_updateEngine.UpdateSignal.RemoveListener(HandleUpdate);
			_levelScrollEngine.GridNodeStaysInTriggerSignal.RemoveListener(HandleGridNodeStaysInTrigger);
			_levelScrollEngine.ObjectiveBalloonStaysInTriggerSignal.RemoveListener(HandleObjectiveBalloonStaysInLevelScrollTrigger);
			_levelScrollEngine.DelimiterStaysInTriggerSignal.RemoveListener(HandleDelimiterStaysInLevelScrollTrigger);
			_levelScrollEngine.MineCartStaysInTriggerSignal.RemoveListener(HandleMineCartStaysInLevelScrollTrigger);
			_levelScrollEngine.GameplayStoryElementStaysInTriggerSignal.RemoveListener(HandleGameplayStoryElementStaysInTrigger);
			_levelScrollEngine.ReachedLevelTopSignal.RemoveListener(HandleLevelScrollReachedLevelTop);
			_levelScrollEngine.StoppedScrollingSignal.RemoveListener(HandleLevelStoppedScrolling);
		}

		private void HandleUpdate(float dt)
		{
			// Nothing in this class moves the state out of WaitingForOverviewToFinish or
			// ReachedCeiling, and those ticks only refresh the Y values.
			switch (_levelScrollModel.state)
			{
				case LevelScrollState.WaitingForOverviewToFinish:
					break;
				case LevelScrollState.NotTriggered:
					HandleNotTriggered(dt);
					break;
				case LevelScrollState.Triggered:
					HandleTriggered(dt);
					break;
				case LevelScrollState.Moving:
					HandleMoving(dt);
					break;
				case LevelScrollState.ReachedCeiling:
					break;
			}

			// Read after any movement, so the model reflects this frame's scroll.
			_levelScrollModel.currentScreenTopY = _levelScrollEngine.GetCurrentScreenTopY();
			_levelScrollModel.currentCullingTopY = _levelScrollEngine.GetCurrentCullingTopY();
		}

		private void HandleNotTriggered(float dt)
		{
			_levelScrollModel.notTriggeredTime += dt;

			if (_levelScrollModel.notTriggeredTime > TIME_IDLE_BEFORE_SCROLLING)
			{
				_levelScrollModel.state = LevelScrollState.Moving;
				// The first Move happens in the same tick as the switch to Moving.
				_levelScrollEngine.Move(dt);
			}
		}

		private void HandleTriggered(float dt)
		{
			_levelScrollModel.notTriggeredTime += dt;

			// Each tick while an object stays in a sensor resets the timer to 0, so the level
			// keeps decelerating. The speed stays at 0 once the engine has stopped.
			if (_levelScrollModel.notTriggeredTime > NOT_TRIGGERED_TIME_THRESHOLD)
			{
				_levelScrollModel.state = LevelScrollState.NotTriggered;
			}
			else
			{
				_levelScrollEngine.StopWithDeceleration(dt);
			}
		}

		private void HandleMoving(float dt)
		{
			_levelScrollEngine.Move(dt);
		}

		#region Handle Something Is On Trigger

		private void HandleGridNodeStaysInTrigger(GridNodeData gridNode)
		{
			// For balloon and mine cart objectives grid nodes never hold the scroll. Otherwise
			// only nodes still connected to others do.
			bool isObjectiveTypeBalloonOrMineCart = _objectivesModel.objectiveType == ObjectiveType.Balloon ||
				_objectivesModel.objectiveType == ObjectiveType.MineCart;

			var canHandleGridNodeTrigger = !isObjectiveTypeBalloonOrMineCart && gridNode.IsConnectedToOtherNodes;
			if (canHandleGridNodeTrigger)
			{
				HandleAnythingStaysInTrigger();
			}
		}

		private void HandleObjectiveBalloonStaysInLevelScrollTrigger()
		{
			if (_objectivesModel.objectiveType == ObjectiveType.Balloon)
			{
				HandleAnythingStaysInTrigger();
			}
		}

		private void HandleDelimiterStaysInLevelScrollTrigger()
		{
			if (_objectivesModel.objectiveType == ObjectiveType.Fire)
			{
				HandleAnythingStaysInTrigger();
			}
		}

		private void HandleMineCartStaysInLevelScrollTrigger()
		{
			if (_objectivesModel.objectiveType == ObjectiveType.MineCart)
			{
				HandleAnythingStaysInTrigger();
			}
		}

		private void HandleAnythingStaysInTrigger()
		{
			// The timer is reset in every state. The state changes only from NotTriggered or
			// Moving: Triggered stays Triggered, and the other states are left as they are.
			_levelScrollModel.notTriggeredTime = 0f;

			if (_levelScrollModel.state == LevelScrollState.NotTriggered ||
				_levelScrollModel.state == LevelScrollState.Moving)
			{
				_levelScrollModel.state = LevelScrollState.Triggered;
			}
		}

		/// <summary>
		/// Story elements hold the scroll for every objective type.
		/// </summary>
		private void HandleGameplayStoryElementStaysInTrigger()
		{
			HandleAnythingStaysInTrigger();
		}

		#endregion

		private void HandleLevelScrollReachedLevelTop()
		{
			// Trace: the engine has already set its speed to 0 before dispatching, so Stop raises
			// nothing. StoppedScrollingSignal follows from the engine right after this handler
			// returns.
			_levelScrollModel.state = LevelScrollState.ReachedCeiling;
			_levelScrollEngine.Stop();
		}

		private void HandleLevelStoppedScrolling()
		{
			// This runs on every stop, after deceleration as well as at the top. The begin and end
			// commands wrap the dirty flag and the ScrollComplete trigger.
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			_gameplayStateModel.isDirty = true;
			_commandFactory.Get<FireLogicTriggerBlocksCommand>().Execute(LogicTriggerType.ScrollComplete);
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}
	}
}
