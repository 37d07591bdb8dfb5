using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The flying fireball: a kinematic trigger that burns through grid nodes and lifting balloons
	/// and stops at the first solid thing that is neither (a wall, a bouncer, spikes...) or at the
	/// screen top.
	/// </summary>
	[RequireComponent(typeof(Rigidbody2D))]
	[RequireComponent(typeof(CircleCollider2D))]
	public class FireballBehaviour : MonoBehaviour
	{
		public Signal<GridNodeData> touchedGridNodeSignal = new Signal<GridNodeData>();
		public Signal<LiftingBalloonData> touchedLiftingBalloonSignal = new Signal<LiftingBalloonData>();
		public Signal hitObstacleSignal = new Signal();

		private Rigidbody2D _body;

		private void Awake()
		{
			_body = GetComponent<Rigidbody2D>();
			_body.isKinematic = true;
			_body.gravityScale = 0f;
			GetComponent<CircleCollider2D>().isTrigger = true;
		}

		public void Launch(Vector2 velocity)
		{
			GetComponent<CircleCollider2D>().enabled = true;
			_body.velocity = velocity;
		}

		/// <summary>
		/// It stays where it is and touches nothing more.
		/// </summary>
		public void Stop()
		{
			_body.velocity = Vector2.zero;
			GetComponent<CircleCollider2D>().enabled = false;
		}

		private void OnTriggerEnter2D(Collider2D otherCollider)
		{
			if (otherCollider.CompareTag(Tags.LIFTING_BALLOON))
			{
				var balloonCollider = otherCollider.GetComponent<LiftingBalloonColliderBehaviour>();
				if (balloonCollider != null && balloonCollider.liftingBalloon != null && balloonCollider.liftingBalloon.data != null)
				{
					touchedLiftingBalloonSignal.Dispatch(balloonCollider.liftingBalloon.data);
				}
			}
			else if (TagsHelper.IsConnectableToGrid(otherCollider.tag))
			{
				var gridNode = otherCollider.GetComponent<GridNodeBehaviour>();
				if (gridNode != null && gridNode.data != null && !gridNode.data.isDropped)
				{
					touchedGridNodeSignal.Dispatch(gridNode.data);
				}
			}
			else if (!otherCollider.isTrigger || otherCollider.gameObject.layer == LayerMask.NameToLayer(Layers.SCREEN_TOP))
			{
				hitObstacleSignal.Dispatch();
			}
		}
	}
}
