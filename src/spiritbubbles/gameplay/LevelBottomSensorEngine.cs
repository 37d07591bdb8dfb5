/*
 * Sorts each collider that enters this object's 2D trigger by its tag, then passes the data from
 * that collider's behaviour out on the matching signal. Tags are tested in a fixed order and only
 * the first match is handled. Grid-connectable tags are tested last, so a collider carrying one of
 * the earlier tags is never reported as a grid node. Signals are created in the constructor, so
 * listeners can subscribe before the object is enabled.
 */
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	public class LevelBottomSensorEngine : foundation.BaseEngine, ILevelBottomSensorEngine
	{
		public LevelBottomSensorEngine()
		{
			SpikesTriggerSignal = new Signal<SpikesData>();
			BouncerTriggerSignal = new Signal<BouncerData>();
			StringBouncerTriggerSignal = new Signal<StringBouncerData>();
			GridNodeTriggerSignal = new Signal<GridNodeData>();
			FlammableTriggerSignal = new Signal<FireObjectiveFlammableData>();
			DelimiterTriggerSignal = new Signal<FireObjectiveDelimiterData>();
			MineCartWaypointTriggerSignal = new Signal<MineCartWaypointData>();
			ObjectiveBalloonTriggerSignal = new Signal<ObjectiveBalloonData>();
		}

		public Signal<SpikesData> SpikesTriggerSignal { get; private set; }
		public Signal<BouncerData> BouncerTriggerSignal { get; private set; }
		public Signal<StringBouncerData> StringBouncerTriggerSignal { get; private set; }
		public Signal<GridNodeData> GridNodeTriggerSignal { get; private set; }
		public Signal<FireObjectiveFlammableData> FlammableTriggerSignal { get; private set; }
		public Signal<FireObjectiveDelimiterData> DelimiterTriggerSignal { get; private set; }
		public Signal<MineCartWaypointData> MineCartWaypointTriggerSignal { get; private set; }
		public Signal<ObjectiveBalloonData> ObjectiveBalloonTriggerSignal { get; private set; }

		/// <summary>
		/// Unity sends this message when another 2D collider enters a trigger on this GameObject.
		/// </summary>
		public void OnTriggerEnter2D(Collider2D otherCollider)
		{
			if (otherCollider.CompareTag(Tags.SPIKE))
			{
				// Spike, flammable, delimiter, waypoint and grid colliders must carry the matching
				// behaviour, because its data is read without a null check.
				var spikesBehaviour = otherCollider.GetComponent<SpikesBehaviour>();
				SpikesTriggerSignal.Dispatch(spikesBehaviour.data);
			}
			else if (otherCollider.CompareTag(Tags.BOUNCER))
			{
				// A bouncer-tagged collider is checked for both bouncer kinds: it can raise both
				// signals, one of them, or none.
				var bouncerBehaviour = otherCollider.GetComponent<BouncerBehaviour>();
				if (bouncerBehaviour)
				{
					BouncerTriggerSignal.Dispatch(bouncerBehaviour.data);
				}
				var stringBouncerBehaviour = otherCollider.GetComponent<StringBouncerBehaviour>();
				if (stringBouncerBehaviour)
				{
					StringBouncerTriggerSignal.Dispatch(stringBouncerBehaviour.data);
				}
			}
			else if (otherCollider.CompareTag(Tags.FLAMMABLE))
			{
				var flammableBehaviour = otherCollider.GetComponent<FireObjectiveFlammableBehaviour>();
				FlammableTriggerSignal.Dispatch(flammableBehaviour.data);
			}
			else if (otherCollider.CompareTag(Tags.DELIMITER))
			{
				var delimiterBehaviour = otherCollider.GetComponent<FireObjectiveDelimiterBehaviour>();
				DelimiterTriggerSignal.Dispatch(delimiterBehaviour.data);
			}
			else if (otherCollider.CompareTag(Tags.MINE_CART_WAYPOINT))
			{
				var mineCartWaypointBehaviour = otherCollider.GetComponent<MineCartWaypointBehaviour>();
				MineCartWaypointTriggerSignal.Dispatch(mineCartWaypointBehaviour.data);
			}
			else if (otherCollider.CompareTag(Tags.OBJECTIVE_BALLOON))
			{
				var balloonBehaviour = otherCollider.GetComponent<ObjectiveBalloonBehaviour>();
				// The balloon tag can sit on the balloon itself or on its bottom part. In that
				// case the balloon comes from the bottom part's reference, and nothing is sent if
				// that reference is null.
				if (balloonBehaviour == null)
				{
					var balloonBottom = otherCollider.GetComponent<ObjectiveBalloonBottomBehaviour>();
					balloonBehaviour = balloonBottom.balloonBehaviour;
				}

				if (balloonBehaviour != null)
				{
					ObjectiveBalloonTriggerSignal.Dispatch(balloonBehaviour.data);
				}
			}
			else if (TagsHelper.IsConnectableToGrid(otherCollider.tag))
			{
				var gridNodeBehaviour = otherCollider.GetComponent<GridNodeBehaviour>();
				GridNodeTriggerSignal.Dispatch(gridNodeBehaviour.data);
			}
		}
	}
}
