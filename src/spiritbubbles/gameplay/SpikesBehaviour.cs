using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A solid spiked obstacle. Whatever hits it is reported by kind: grid nodes (bubbles and
	/// collectibles, whether shot, falling or in the grid) and lifting balloons, whose colliders
	/// are triggers.
	/// </summary>
	[RequireComponent(typeof(BoxCollider2D))]
	public class SpikesBehaviour : DataBehaviour<SpikesData>
	{
		public Signal<GridNodeData> gridNodeCollisionSignal = new Signal<GridNodeData>();
		public Signal<LiftingBalloonData> liftingBalloonCollisionSignal = new Signal<LiftingBalloonData>();

		private void Awake()
		{
			// The level bottom sensor and the power-ups know spikes by this tag.
			gameObject.tag = Tags.SPIKE;
		}

		private void OnCollisionEnter2D(Collision2D collision)
		{
			HandleContact(collision.collider);
		}

		private void OnTriggerEnter2D(Collider2D otherCollider)
		{
			HandleContact(otherCollider);
		}

		private void HandleContact(Collider2D otherCollider)
		{
			if (otherCollider.CompareTag(Tags.LIFTING_BALLOON))
			{
				var balloonCollider = otherCollider.GetComponent<LiftingBalloonColliderBehaviour>();
				if (balloonCollider != null && balloonCollider.liftingBalloon != null && balloonCollider.liftingBalloon.data != null)
				{
					liftingBalloonCollisionSignal.Dispatch(balloonCollider.liftingBalloon.data);
				}
			}
			else if (TagsHelper.IsConnectableToGrid(otherCollider.tag))
			{
				var gridNode = otherCollider.GetComponent<GridNodeBehaviour>();
				if (gridNode != null && gridNode.data != null)
				{
					gridNodeCollisionSignal.Dispatch(gridNode.data);
				}
			}
		}
	}
}
