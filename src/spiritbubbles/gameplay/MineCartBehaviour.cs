using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The mine cart: it rides in a straight line to the point it is sent to, at a steady speed on
	/// the fixed step. A grid node in its way holds it up, and is reported once per ride, until the
	/// node has gone; lifting balloons it runs into are reported as well.
	/// </summary>
	[RequireComponent(typeof(Rigidbody2D))]
	[RequireComponent(typeof(BoxCollider2D))]
	public class MineCartBehaviour : MonoBehaviour
	{
		public float speed = 2.5f;

		public Signal arrivedSignal = new Signal();
		public Signal<GridNodeData> blockedByGridNodeSignal = new Signal<GridNodeData>();
		public Signal<LiftingBalloonData> enteredLiftingBalloonSignal = new Signal<LiftingBalloonData>();

		private readonly List<GridNodeBehaviour> _blockingNodes = new List<GridNodeBehaviour>();
		private readonly HashSet<GridNodeData> _reportedNodes = new HashSet<GridNodeData>();
		private Vector3 _destination;
		private bool _isMoving;

		private void Awake()
		{
			gameObject.tag = Tags.MINE_CART;
			// Kinematic, so it keeps to its rails, and a trigger, so it pushes nothing aside.
			var body = GetComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.gravityScale = 0f;
			GetComponent<BoxCollider2D>().isTrigger = true;
		}

		public void MoveTo(Vector3 destination)
		{
			_destination = new Vector3(destination.x, destination.y, transform.position.z);
			_reportedNodes.Clear();
			_isMoving = true;
		}

		private void FixedUpdate()
		{
			if (!_isMoving)
			{
				return;
			}
			_blockingNodes.RemoveAll(node => node == null || !node.isActiveAndEnabled || !IsInGrid(node.data));
			if (_blockingNodes.Count > 0)
			{
				foreach (GridNodeBehaviour node in _blockingNodes)
				{
					if (_reportedNodes.Add(node.data))
					{
						blockedByGridNodeSignal.Dispatch(node.data);
					}
				}
				return;
			}

			transform.position = Vector3.MoveTowards(transform.position, _destination, speed * Time.deltaTime);
			if (transform.position == _destination)
			{
				_isMoving = false;
				arrivedSignal.Dispatch();
			}
		}

		private void OnTriggerEnter2D(Collider2D otherCollider)
		{
			if (otherCollider.CompareTag(Tags.LIFTING_BALLOON))
			{
				var balloonCollider = otherCollider.GetComponent<LiftingBalloonColliderBehaviour>();
				if (balloonCollider != null && balloonCollider.liftingBalloon != null && balloonCollider.liftingBalloon.data != null)
				{
					enteredLiftingBalloonSignal.Dispatch(balloonCollider.liftingBalloon.data);
				}
			}
			else
			{
				NoteBlockingNode(otherCollider);
			}
		}

		/// <summary>
		/// Also on staying: a shot that comes to rest in the grid while touching the cart blocks it
		/// from then on.
		/// </summary>
		private void OnTriggerStay2D(Collider2D otherCollider)
		{
			NoteBlockingNode(otherCollider);
		}

		private void NoteBlockingNode(Collider2D otherCollider)
		{
			if (!TagsHelper.IsConnectableToGrid(otherCollider.tag))
			{
				return;
			}
			var node = otherCollider.GetComponent<GridNodeBehaviour>();
			if (node != null && IsInGrid(node.data) && !_blockingNodes.Contains(node))
			{
				_blockingNodes.Add(node);
			}
		}

		private void OnTriggerExit2D(Collider2D otherCollider)
		{
			var node = otherCollider.GetComponent<GridNodeBehaviour>();
			if (node != null)
			{
				_blockingNodes.Remove(node);
			}
		}

		/// <summary>
		/// Shot and falling bubbles fly past; only what sits in the grid blocks the way.
		/// </summary>
		private static bool IsInGrid(GridNodeData node)
		{
			return node != null && !node.isDropped && (node.BubbleData == null || node.BubbleData.state == BubbleState.Grid);
		}
	}
}
