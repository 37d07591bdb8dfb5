/*
 * Drives the mine cart objective from the signals of the mine cart engine and the level bottom
 * sensor, adding its listeners in OnPostConstruct and removing the same handlers in OnDeconstruct.
 * A waypoint goes from Next to NextActivated when a bubble hit on it is reported, which sends the
 * cart there. When the cart arrives, the waypoint becomes Passed, and the following entry in the
 * model's waypoint list becomes Next if it was NotPassed. A mine cart objective then gets one step
 * of progress. Grid nodes that block the cart are exploded and balloons it meets are destroyed
 * through commands.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The mine cart follows its waypoints: a bubble that hits the next waypoint sends the cart
	/// there, and each waypoint it arrives at is passed, counts for the objective and makes the
	/// following one next. Grid nodes in the cart's way burst; lifting balloons it meets pop;
	/// waypoints that reach the level bottom are destroyed.
	/// </summary>
	public class MineCartObjectiveController : BaseController
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public MineCartObjectiveModel _mineCartObjectiveModel { private get; set; }
		[Inject] public ObjectivesModel _objectivesModel { private get; set; }
		[Inject] public GameplaySignals _gameplaySignals { private get; set; }
		[Inject] public IMineCartObjectiveEngine _mineCartObjectiveEngine { private get; set; }
		[Inject] public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_mineCartObjectiveEngine.WaypointHitByBubbleSignal.AddListener(HandleWaypointHitByBubble);
			_mineCartObjectiveEngine.MineCartArrivedAtWaypointSignal.AddListener(HandleMineCartArrivedAtWaypoint);
			_mineCartObjectiveEngine.MineCartBlockedByGridNodeSignal.AddListener(HandleMineCartBlockedByGridNode);
			_mineCartObjectiveEngine.MineCartEnteredLiftingBalloon.AddListener(HandleMineCartEnteredLiftingBalloon);
			_levelBottomSensorEngine.MineCartWaypointTriggerSignal.AddListener(HandleWaypointReachedLevelBottom);
		}

		protected override void OnDeconstruct()
		{
			_mineCartObjectiveEngine.WaypointHitByBubbleSignal.RemoveListener(HandleWaypointHitByBubble);
			_mineCartObjectiveEngine.MineCartArrivedAtWaypointSignal.RemoveListener(HandleMineCartArrivedAtWaypoint);
			_mineCartObjectiveEngine.MineCartBlockedByGridNodeSignal.RemoveListener(HandleMineCartBlockedByGridNode);
			_mineCartObjectiveEngine.MineCartEnteredLiftingBalloon.RemoveListener(HandleMineCartEnteredLiftingBalloon);
			_levelBottomSensorEngine.MineCartWaypointTriggerSignal.RemoveListener(HandleWaypointReachedLevelBottom);
		}

		private void HandleWaypointHitByBubble(MineCartWaypointData waypoint)
		{
			// Only the waypoint in Next state reacts, so another hit on an already activated
			// waypoint, or a hit on any other waypoint, does not send the cart again.
			if (waypoint.state != MineCartWaypointState.Next)
			{
				return;
			}
			waypoint.state = MineCartWaypointState.NextActivated;
			_mineCartObjectiveEngine.UpdateWaypointVisuals(waypoint);
			_mineCartObjectiveEngine.MoveMineCartToWaypoint(waypoint);
		}

		private void HandleMineCartArrivedAtWaypoint(MineCartWaypointData waypoint)
		{
			// A second arrival report for a waypoint already passed returns here, so the objective
			// is not counted twice.
			if (waypoint.state == MineCartWaypointState.Passed)
			{
				return;
			}
			// Every change below is made between the Begin and End gameplay state change commands,
			// which run in that order around them.
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			waypoint.state = MineCartWaypointState.Passed;
			_mineCartObjectiveEngine.UpdateWaypointVisuals(waypoint);
			_gameplayStateModel.isDirty = true;

			List<MineCartWaypointData> waypoints = _mineCartObjectiveModel.waypoints;
			// With waypoints A, B, C and an arrival at B (index 1), nextWaypointIndex becomes 2
			// and C is promoted. An arrival at C (index 2) fails 3 < 3, so nothing further is
			// promoted. A waypoint missing from the list (index -1) is also skipped here.
			int index = waypoints.IndexOf(waypoint);
			if (index >= 0 && index + 1 < waypoints.Count)
			{
				_mineCartObjectiveModel.nextWaypointIndex = index + 1;
				MineCartWaypointData nextWaypoint = waypoints[index + 1];
				// Only a NotPassed waypoint is promoted, so one that is already Next, activated or
				// passed keeps its state.
				if (nextWaypoint.state == MineCartWaypointState.NotPassed)
				{
					nextWaypoint.state = MineCartWaypointState.Next;
					_mineCartObjectiveEngine.UpdateWaypointVisuals(nextWaypoint);
				}
			}

			// The waypoint still turns Passed in other objective types, but only a mine cart
			// objective gets the progress update.
			if (_objectivesModel.objectiveType == ObjectiveType.MineCart)
			{
				_gameplaySignals.updateObjectiveSignal.Dispatch(new GameplaySignals.UpdateObjectiveSignal.Data
				{
					type = ObjectiveType.MineCart,
					amount = 1
				});
			}
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private void HandleMineCartBlockedByGridNode(GridNodeData gridNode)
		{
			// Each blocking node is exploded on its own, in a one-element list, with the
			// obstacle-cleared reason.
			_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(
				new List<GridNodeData> { gridNode }, GridNodesExplosionReason.ObjectiveObstacleCleared));
		}

		private void HandleMineCartEnteredLiftingBalloon(LiftingBalloonData liftingBalloon)
		{
			_gameplayNoAllocCommands.DestroyLiftingBalloonCommand.Execute(liftingBalloon);
		}

		private void HandleWaypointReachedLevelBottom(MineCartWaypointData waypoint)
		{
			_mineCartObjectiveEngine.DestroyWaypoint(waypoint);
		}
	}
}
