/*
 * Contract for the mine-cart objective. Waypoints are created in a batch, the cart is created at a
 * waypoint and moved between waypoints, and waypoint visuals are refreshed. Signals report a
 * bubble hitting a waypoint, the cart arriving, the cart being blocked by a grid node, and the
 * cart entering a lifting balloon.
 */
using UnityEngine;
using Alsanor.Signals;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IMineCartObjectiveEngine : IBaseEngine
	{
		void CreateWaypoints(List<MineCartObjectiveEngine.CreateWaypointVO> waypoints);
		void CreateMineCart(MineCartWaypointData waypoint);
		void DestroyWaypoint(MineCartWaypointData waypoint);

		void UpdateWaypointVisuals(MineCartWaypointData waypoint);
		void MoveMineCartToWaypoint(MineCartWaypointData waypoint);

		Signal<MineCartWaypointData> WaypointHitByBubbleSignal { get; }
		Signal<MineCartWaypointData> MineCartArrivedAtWaypointSignal { get; }
		Signal<GridNodeData> MineCartBlockedByGridNodeSignal { get; }
		Signal<LiftingBalloonData> MineCartEnteredLiftingBalloon { get; }
	}
}
