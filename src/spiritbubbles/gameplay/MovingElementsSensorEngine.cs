/*
 * Reports whether anything in the sensor's area is still moving. It queries all 2D colliders
 * overlapping a box centred on the object and sized by its local scale. A collider counts when it
 * is grid-connectable, a mine cart or an objective balloon, and its rigidbody exceeds the linear
 * or angular threshold. When something moves, the box around the moving pieces is drawn in red for
 * one second.
 */
using System;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class MovingElementsSensorEngine : BaseEngine, IMovingElementsSensorEngine
	{
		/// <summary>
		/// Compared with the rigidbody's velocity magnitude, in world units per second.
		/// </summary>
		public const float MOVING_VELOCITY_THRESHOLD = 0.3f;
		/// <summary>
		/// Compared with the absolute angular velocity, which Rigidbody2D gives in degrees per
		/// second.
		/// </summary>
		public const float MOVING_ANGULAR_VELOCITY_THRESHOLD = 6f;

		public bool HasMovingElements()
		{
			// The corners are position minus and plus half the scale, so scale (10, 4) at (0, 0)
			// covers (-5, -2) to (5, 2).
			Collider2D[] overlappedColliders = Physics2D.OverlapAreaAll(
				transform.position - transform.localScale / 2,
				transform.position + transform.localScale / 2);

			bool hasMovables = false;

			// Bounds start at the extremes so the first moving collider sets all four.
			float minX = float.MaxValue;
			float minY = float.MaxValue;
			float maxX = Single.MinValue;
			float maxY = Single.MinValue;

			foreach (Collider2D overlappedCollider in overlappedColliders)
			{
				if ((TagsHelper.IsConnectableToGrid(overlappedCollider.tag) || overlappedCollider.CompareTag(Tags.MINE_CART) || overlappedCollider.CompareTag(Tags.OBJECTIVE_BALLOON)))
				{
					if (overlappedCollider.attachedRigidbody.velocity.magnitude > MOVING_VELOCITY_THRESHOLD ||
						Mathf.Abs(overlappedCollider.attachedRigidbody.angularVelocity) > MOVING_ANGULAR_VELOCITY_THRESHOLD)
					{
						hasMovables = true;
						// Each moving piece is padded by half a unit on every side; one at (2, 3)
						// gives the box (1.5, 2.5) to (2.5, 3.5).
						minX = Mathf.Min(minX, overlappedCollider.transform.position.x - .5f);
						minY = Mathf.Min(minY, overlappedCollider.transform.position.y - .5f);
						maxX = Mathf.Max(maxX, overlappedCollider.transform.position.x + .5f);
						maxY = Mathf.Max(maxY, overlappedCollider.transform.position.y + .5f);
					}
				}
			}
			if (hasMovables) DrawBoundingBox(minX, minY, maxX, maxY);
			return hasMovables;
		}

		/// <summary>
		/// Draws the sensed area in the editor while the object is selected.
		/// </summary>
		void OnDrawGizmosSelected()
		{
			Gizmos.DrawWireCube(gameObject.transform.position, gameObject.transform.localScale);
		}

		private void DrawBoundingBox(float minX, float minY, float maxX, float maxY)
		{
			UnityEngine.Debug.DrawLine(new Vector3(minX, minY), new Vector3(maxX, minY), Color.red, 1f);
			UnityEngine.Debug.DrawLine(new Vector3(maxX, minY), new Vector3(maxX, maxY), Color.red, 1f);
			UnityEngine.Debug.DrawLine(new Vector3(maxX, maxY), new Vector3(minX, maxY), Color.red, 1f);
			UnityEngine.Debug.DrawLine(new Vector3(minX, maxY), new Vector3(minX, minY), Color.red, 1f);
		}
	}
}
