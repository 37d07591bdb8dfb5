/*
 * Builds the mine cart objective's waypoints and its one cart from their data and configs, and
 * turns the cart's and waypoints' events into its own signals for gameplay code. The cart's
 * arrival carries no waypoint, so the engine remembers the last destination it sent the cart to
 * and reports that. CreateMineCart must run before MoveMineCartToWaypoint, which also needs the
 * target waypoint's behaviour already made by CreateWaypoints.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Places the waypoints of the mine cart objective and the cart, sends the cart from waypoint
	/// to waypoint, and reports what happens on the way.
	/// </summary>
	public class MineCartObjectiveEngine : BaseEngine, IMineCartObjectiveEngine
	{
		public struct CreateWaypointVO
		{
			public MineCartWaypointData data;
			public MineCartWaypointConfig config;
		}

		public MineCartWaypointBehaviour waypointPrefab;
		public MineCartBehaviour mineCartPrefab;

		/// <summary>
		/// Set only by CreateMineCart.
		/// </summary>
		private MineCartBehaviour _mineCart;
		/// <summary>
		/// The waypoint of the latest MoveMineCartToWaypoint call; an arrival is always reported
		/// with this one.
		/// </summary>
		private MineCartWaypointData _destinationWaypoint;

		/// <summary>
		/// The signals exist from construction, so listeners can subscribe before any waypoint or
		/// cart is made.
		/// </summary>
		public MineCartObjectiveEngine()
		{
			WaypointHitByBubbleSignal = new Signal<MineCartWaypointData>();
			MineCartArrivedAtWaypointSignal = new Signal<MineCartWaypointData>();
			MineCartBlockedByGridNodeSignal = new Signal<GridNodeData>();
			MineCartEnteredLiftingBalloon = new Signal<LiftingBalloonData>();
		}

		public Signal<MineCartWaypointData> WaypointHitByBubbleSignal { get; private set; }
		public Signal<MineCartWaypointData> MineCartArrivedAtWaypointSignal { get; private set; }
		public Signal<GridNodeData> MineCartBlockedByGridNodeSignal { get; private set; }
		public Signal<LiftingBalloonData> MineCartEnteredLiftingBalloon { get; private set; }

		public void CreateWaypoints(List<CreateWaypointVO> waypoints)
		{
			foreach (CreateWaypointVO waypoint in waypoints)
			{
				MineCartWaypointBehaviour behaviour = Instantiate(waypointPrefab, transform);
				// For example, config index 3 gives "MineCartWaypoint3".
				behaviour.name = "MineCartWaypoint" + waypoint.config.index;
				waypoint.config.transform.ApplyTo(behaviour.transform);
				AttachBehaviourToData(waypoint.data, behaviour);
				// Shows the starting state at once; later state changes show only through
				// UpdateWaypointVisuals.
				behaviour.ShowState(waypoint.data.state);
				// Removed again in DestroyWaypoint, before the behaviour's game object goes.
				behaviour.hitByBubbleSignal.AddListener(HandleWaypointHitByBubble);
			}
		}

		/// <summary>
		/// The cart stands on the given waypoint; without one (a level with no waypoints) it stands
		/// at the engine's origin.
		/// </summary>
		public void CreateMineCart(MineCartWaypointData waypoint)
		{
			_mineCart = Instantiate(mineCartPrefab, transform);
			_mineCart.name = "MineCart";
			MineCartWaypointBehaviour waypointBehaviour = waypoint != null ? GetBehaviourFromData(waypoint) : null;
			// The cart takes only the waypoint's position, not its rotation or scale.
			_mineCart.transform.position = waypointBehaviour != null ? waypointBehaviour.transform.position : transform.position;
			_mineCart.arrivedSignal.AddListener(HandleMineCartArrived);
			_mineCart.blockedByGridNodeSignal.AddListener(HandleMineCartBlockedByGridNode);
			_mineCart.enteredLiftingBalloonSignal.AddListener(HandleMineCartEnteredLiftingBalloon);
		}

		public void DestroyWaypoint(MineCartWaypointData waypoint)
		{
			// When no behaviour comes back, nothing more is done.
			var behaviour = DetachDataBehaviour<MineCartWaypointData, MineCartWaypointBehaviour>(waypoint);
			if (behaviour != null)
			{
				behaviour.hitByBubbleSignal.RemoveListener(HandleWaypointHitByBubble);
				behaviour.DestroyGameObject();
			}
		}

		public void UpdateWaypointVisuals(MineCartWaypointData waypoint)
		{
			MineCartWaypointBehaviour behaviour = GetBehaviourFromData(waypoint);
			if (behaviour != null)
			{
				behaviour.ShowState(waypoint.state);
			}
		}

		/// <summary>
		/// The cart heads straight for the waypoint; arriving raises MineCartArrivedAtWaypointSignal
		/// with it. A new destination replaces the one the cart was riding to.
		/// </summary>
		public void MoveMineCartToWaypoint(MineCartWaypointData waypoint)
		{
			_destinationWaypoint = waypoint;
			// MoveTo keeps the cart's own z and clears its reported nodes, so a node still
			// blocking the way is reported again on each new ride.
			_mineCart.MoveTo(GetBehaviourFromData(waypoint).transform.position);
		}

		private void HandleWaypointHitByBubble(MineCartWaypointData waypoint)
		{
			WaypointHitByBubbleSignal.Dispatch(waypoint);
		}

		private void HandleMineCartArrived()
		{
			// Uses the newest destination, even if the cart was sent elsewhere mid-ride.
			MineCartArrivedAtWaypointSignal.Dispatch(_destinationWaypoint);
		}

		private void HandleMineCartBlockedByGridNode(GridNodeData gridNode)
		{
			MineCartBlockedByGridNodeSignal.Dispatch(gridNode);
		}

		private void HandleMineCartEnteredLiftingBalloon(LiftingBalloonData liftingBalloon)
		{
			MineCartEnteredLiftingBalloon.Dispatch(liftingBalloon);
		}
	}
}
