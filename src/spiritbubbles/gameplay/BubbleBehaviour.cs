using System;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A bubble's object: its body and solid collider (tagged Bubble) with the grid node view
	/// beside it; as children, its look and a trigger a little wider than the bubble that a shot
	/// bubble meets just before it touches a grid bubble. Contacts go to the engine that made it.
	/// </summary>
	[RequireComponent(typeof(GridNodeBehaviour), typeof(CircleCollider2D), typeof(Rigidbody2D))]
	public class BubbleBehaviour : DataBehaviour<BubbleData>, IAdjacentNodeScanner
	{
		/// <summary>
		/// Less than half the grid's cell size, so neighbours in the grid do not touch.
		/// </summary>
		public float collisionRadius = 0.48f;
		public float preCollisionRadius = 0.49f;
		/// <summary>
		/// Reaches the bubbles in the cells around this one and none beyond.
		/// </summary>
		public float adjacentNodeScanRadius = 0.75f;
		public CircleCollider2D preCollisionTrigger;
		public BubbleAppearanceBehaviour bubbleAppearance;

		[NonSerialized] public BubblesEngine bubblesEngine;

		/// <summary>
		/// How the body is set up now (see BubblesEngine); the data's state may change first.
		/// </summary>
		[NonSerialized] public BubbleState physicsState = BubbleState.Grid;

		/// <summary>
		/// Set while a shot flies, until it meets the grid.
		/// </summary>
		[NonSerialized] public bool isInFlight;

		public Rigidbody2D Body
		{
			get { return GetComponent<Rigidbody2D>(); }
		}

		public CircleCollider2D Collider
		{
			get { return GetComponent<CircleCollider2D>(); }
		}

		public float GetAdjacentNodeScanRadius()
		{
			return adjacentNodeScanRadius;
		}

		public float GetCollisionRadius()
		{
			return collisionRadius * Mathf.Abs(transform.lossyScale.x);
		}

		private void Awake()
		{
			gameObject.tag = Tags.BUBBLE;
			Collider.radius = collisionRadius;
			preCollisionTrigger.gameObject.tag = Tags.BUBBLE_PRE_COLLISION_TRIGGER;
			preCollisionTrigger.isTrigger = true;
			preCollisionTrigger.radius = preCollisionRadius;
		}

		private void OnTriggerEnter2D(Collider2D otherCollider)
		{
			if (bubblesEngine != null)
			{
				bubblesEngine.HandleTriggerEnter(this, otherCollider);
			}
		}

		private void OnCollisionEnter2D(Collision2D collision)
		{
			if (bubblesEngine != null)
			{
				bubblesEngine.HandleCollisionEnter(this, collision);
			}
		}
	}
}
