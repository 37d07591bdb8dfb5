using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The bubbles as physics objects. Grid bubbles sit still in the cells of the hex grid; a shot
	/// flies at a fixed speed, bounces off the side walls, the ceiling and obstacles, and stops
	/// where it meets a grid bubble until it is snapped; dropped bubbles fall under gravity.
	/// Contacts come from the bubbles' collision messages and leave as signals.
	/// </summary>
	public class BubblesEngine : BaseEngine, IBubblesEngine
	{
		public struct GridBubbleVO
		{
			public BubbleData bubble;
			public int gridX;
			public int gridY;

			public GridBubbleVO(BubbleData bubble, int gridX, int gridY)
			{
				this.bubble = bubble;
				this.gridX = gridX;
				this.gridY = gridY;
			}
		}

		private const float SHOT_SPEED = 18f;
		private const float DROP_SIDEWAYS_SPEED = 1.5f;
		private const float DROP_UPWARDS_SPEED = 1f;
		/// <summary>
		/// A cell counts as taken when a grid node's collider reaches this close to its centre.
		/// </summary>
		private const float CELL_CHECK_RADIUS = 0.25f;
		private const string FIRE_NAME = "Fire";

		public BubbleBehaviour bubblePrefab;
		public HexGrid hexGrid;

		/// <summary>
		/// A shot bounces off the side walls freely; the ceiling is a trigger it turns back from,
		/// and that counts as hitting an obstacle, as any other solid thing does.
		/// </summary>
		public BoxCollider2D leftWall;
		public BoxCollider2D rightWall;
		public BoxCollider2D ceiling;

		public BubblesEngine()
		{
			BubbleBubblePreCollidesSignal = new Signal<BubbleData, BubbleData>();
			BubbleBubbleCollidesSignal = new Signal<BubbleData, BubbleData>();
			BubbleLiftingBalloonCollisionSignal = new Signal<BubbleData, LiftingBalloonData>();
			BubbleObstacleCollidesSignal = new Signal<BubbleData>();
		}

		/// <summary>
		/// A shot bubble met a grid bubble: the shot first, then the grid bubble. The shot stands
		/// still until SnapBubble.
		/// </summary>
		public Signal<BubbleData, BubbleData> BubbleBubblePreCollidesSignal { get; private set; }

		/// <summary>
		/// A moving bubble touched a bubble it does not stick to on its own, the moving one first:
		/// a falling bubble a grid bubble, or a shot a bubble not in the grid.
		/// </summary>
		public Signal<BubbleData, BubbleData> BubbleBubbleCollidesSignal { get; private set; }

		public Signal<BubbleData, LiftingBalloonData> BubbleLiftingBalloonCollisionSignal { get; private set; }

		/// <summary>
		/// A shot bubble bounced off something other than a side wall or a bubble.
		/// </summary>
		public Signal<BubbleData> BubbleObstacleCollidesSignal { get; private set; }

		public void CreateBubble(GridBubbleVO gridBubble)
		{
			Vector3 position = hexGrid.ToWorldPosition(new IntVector2(gridBubble.gridX, gridBubble.gridY));
			var behaviour = SpawnBubble(gridBubble.bubble, position);
			ConfigureAsGrid(behaviour);
			gridBubble.bubble.GridNodeData.physicsCullingInfo.initialYPos = position.y;
		}

		/// <summary>
		/// Sets the body up for the bubble's state: Shot, Grid or Falling.
		/// </summary>
		public void UpdateBubblePhysicsConfiguration(BubbleData bubble)
		{
			var behaviour = BehaviourOf(bubble);
			switch (bubble.state)
			{
				case BubbleState.Shot:
					ConfigureAsShot(behaviour);
					break;
				case BubbleState.Grid:
					ConfigureAsGrid(behaviour);
					break;
				case BubbleState.Falling:
					ConfigureAsFalling(behaviour);
					break;
			}
		}

		/// <summary>
		/// Puts the bubble into the free cell next to the target that is nearest to it, and makes
		/// it a still grid body.
		/// </summary>
		public void SnapBubble(BubbleData collidingBubble, BubbleData targetBubble)
		{
			var behaviour = BehaviourOf(collidingBubble);
			var target = BehaviourOf(targetBubble);
			IntVector2 cell = FindSnapCell(behaviour, target);
			Vector3 position = hexGrid.ToWorldPosition(cell);
			position.z = behaviour.transform.position.z;
			behaviour.transform.position = position;
			behaviour.transform.rotation = Quaternion.identity;
			ConfigureAsGrid(behaviour);
			collidingBubble.GridNodeData.physicsCullingInfo.initialYPos = position.y;
		}

		public void RemoveBubbles(List<BubbleData> bubbles)
		{
			for (int i = 0; i < bubbles.Count; i++)
			{
				RemoveBubble(bubbles[i]);
			}
		}

		public void RemoveBubble(BubbleData bubbleData)
		{
			DetachDataBehaviour<GridNodeData, GridNodeBehaviour>(bubbleData.GridNodeData);
			var behaviour = DetachDataBehaviour<BubbleData, BubbleBehaviour>(bubbleData);
			if (behaviour != null)
			{
				behaviour.bubblesEngine = null;
				// Inactive at once, so it takes no part in the physics of this frame any more.
				behaviour.gameObject.SetActive(false);
				behaviour.DestroyGameObject();
			}
		}

		public void DropBubbles(List<BubbleData> droppingBubbles)
		{
			for (int i = 0; i < droppingBubbles.Count; i++)
			{
				DropBubble(droppingBubbles[i]);
			}
		}

		/// <summary>
		/// The bubble falls from where it is, with a little push up and to a random side.
		/// </summary>
		public void DropBubble(BubbleData droppingBubble)
		{
			var behaviour = BehaviourOf(droppingBubble);
			ConfigureAsFalling(behaviour);
			behaviour.Body.velocity = new Vector2(Random.Range(-DROP_SIDEWAYS_SPEED, DROP_SIDEWAYS_SPEED), Random.Range(0f, DROP_UPWARDS_SPEED));
		}

		/// <summary>
		/// Makes the bubble's object at startPosition and sends it off at the angle, in degrees
		/// from straight up, counter-clockwise (positive is to the left).
		/// </summary>
		public void ShootBubble(BubbleData bubble, float angle, Vector3 startPosition)
		{
			var behaviour = SpawnBubble(bubble, startPosition);
			ConfigureAsShot(behaviour);
			behaviour.isInFlight = true;
			behaviour.Body.velocity = DirectionOf(angle) * SHOT_SPEED;
		}

		public Vector2 GetBubblePosition(BubbleData bubble)
		{
			return BehaviourOf(bubble).transform.position;
		}

		public Quaternion GetBubbleRotation(BubbleData bubble)
		{
			return BehaviourOf(bubble).transform.rotation;
		}

		public Vector2 GetBubbleVelocity(BubbleData bubble)
		{
			return BehaviourOf(bubble).Body.velocity;
		}

		/// <summary>
		/// Every body's collisions are detected alike, so there is no detection mode to change.
		/// </summary>
		public void MakeBubbleCollisionDiscrete(BubbleData bubble)
		{
		}

		/// <summary>
		/// Whether the cell next to the bubble in that direction is free; no direction is free.
		/// </summary>
		public bool CheckFreeSpace(BubbleData bubble, PowerUpSpawningDirection direction)
		{
			if (direction == PowerUpSpawningDirection.None)
			{
				return true;
			}
			var behaviour = BehaviourOf(bubble);
			float sideways = direction == PowerUpSpawningDirection.TopLeft ? -0.5f : 0.5f;
			Vector2 position = (Vector2)behaviour.transform.position + new Vector2(sideways * hexGrid.cellSize, hexGrid.RowHeight);
			return IsFree(position, behaviour);
		}

		/// <summary>
		/// The bubble falls through everything solid from now on; triggers still notice it.
		/// </summary>
		public void MakeBubbleFallThrough(BubbleData bubbleData)
		{
			var behaviour = BehaviourOf(bubbleData);
			ConfigureAsFalling(behaviour);
			behaviour.Collider.isTrigger = true;
		}

		public void ApplyForceToBubble(BubbleData bubbleData, Vector2 force)
		{
			BehaviourOf(bubbleData).Body.AddForce(force, ForceMode2D.Impulse);
		}

		/// <summary>
		/// Lights the bubble: a flame object on it.
		/// </summary>
		public void AttachFireToBubble(BubbleData bubbleData)
		{
			var behaviour = BehaviourOf(bubbleData);
			foreach (Transform child in behaviour.transform)
			{
				if (child.name == FIRE_NAME)
				{
					return;
				}
			}
			var fire = new GameObject(FIRE_NAME);
			fire.transform.SetParent(behaviour.transform, false);
		}

		#region Contacts

		/// <summary>
		/// A trigger reached one of the bubble's colliders. Only shots in flight take note: a grid
		/// bubble's pre-collision trigger, a lifting balloon, the ceiling.
		/// </summary>
		internal void HandleTriggerEnter(BubbleBehaviour bubble, Collider2D otherCollider)
		{
			if (!bubble.isInFlight || bubble.data == null)
			{
				return;
			}
			if (otherCollider.CompareTag(Tags.BUBBLE_PRE_COLLISION_TRIGGER))
			{
				var target = otherCollider.GetComponentInParent<BubbleBehaviour>();
				if (target != null && target != bubble && target.physicsState == BubbleState.Grid && target.data != null)
				{
					PreCollide(bubble, target);
				}
			}
			else if (otherCollider.CompareTag(Tags.LIFTING_BALLOON))
			{
				var balloonCollider = otherCollider.GetComponent<LiftingBalloonColliderBehaviour>();
				if (balloonCollider != null && balloonCollider.liftingBalloon.data != null)
				{
					BubbleLiftingBalloonCollisionSignal.Dispatch(bubble.data, balloonCollider.liftingBalloon.data);
				}
			}
			else if (otherCollider == ceiling)
			{
				var body = bubble.Body;
				body.velocity = new Vector2(body.velocity.x, -Mathf.Abs(body.velocity.y));
				BubbleObstacleCollidesSignal.Dispatch(bubble.data);
			}
		}

		/// <summary>
		/// The bubble touched something solid. A shot meeting a grid bubble stops there, meeting
		/// another bubble reports it, meeting anything else bounces. A falling bubble reports
		/// touching a grid bubble.
		/// </summary>
		internal void HandleCollisionEnter(BubbleBehaviour bubble, Collision2D collision)
		{
			if (bubble.data == null)
			{
				return;
			}
			var otherBubble = collision.collider.GetComponent<BubbleBehaviour>();
			if (bubble.isInFlight)
			{
				if (otherBubble != null)
				{
					if (otherBubble.data == null)
					{
						return;
					}
					if (otherBubble.physicsState == BubbleState.Grid)
					{
						PreCollide(bubble, otherBubble);
					}
					else
					{
						BubbleBubbleCollidesSignal.Dispatch(bubble.data, otherBubble.data);
					}
					return;
				}
				// A grid node that is no bubble (a collectible) holds the shot as the grid does:
				// it snaps next to it, beside the node's bubble nearest to it.
				var nodeBubble = NearestAdjacentGridBubble(collision.collider, bubble.transform.position);
				if (nodeBubble != null)
				{
					PreCollide(bubble, nodeBubble);
					return;
				}
				Bounce(bubble, collision);
				if (collision.collider != leftWall && collision.collider != rightWall)
				{
					BubbleObstacleCollidesSignal.Dispatch(bubble.data);
				}
			}
			else if (bubble.physicsState == BubbleState.Falling && otherBubble != null
				&& otherBubble.physicsState == BubbleState.Grid && otherBubble.data != null)
			{
				BubbleBubbleCollidesSignal.Dispatch(bubble.data, otherBubble.data);
			}
		}

		/// <summary>
		/// For a collider of a grid node in the grid, the bubble of the grid next to that node
		/// nearest to the position; else null.
		/// </summary>
		private static BubbleBehaviour NearestAdjacentGridBubble(Collider2D nodeCollider, Vector2 position)
		{
			var node = nodeCollider.GetComponent<GridNodeBehaviour>();
			if (node == null || node.data == null || node.data.isDropped || !TagsHelper.IsConnectableToGrid(nodeCollider.tag))
			{
				return null;
			}
			BubbleBehaviour nearest = null;
			float nearestDistance = float.MaxValue;
			foreach (GridNodeData adjacentNode in node.data.adjacentNodes)
			{
				BubbleData adjacentBubble = adjacentNode.BubbleData;
				if (adjacentBubble == null || adjacentBubble.state != BubbleState.Grid || adjacentNode.isDropped)
				{
					continue;
				}
				var behaviour = BehaviourOf(adjacentBubble);
				if (behaviour == null)
				{
					continue;
				}
				float distance = ((Vector2)behaviour.transform.position - position).sqrMagnitude;
				if (distance < nearestDistance)
				{
					nearestDistance = distance;
					nearest = behaviour;
				}
			}
			return nearest;
		}

		private void PreCollide(BubbleBehaviour shot, BubbleBehaviour target)
		{
			shot.isInFlight = false;
			var body = shot.Body;
			body.velocity = Vector2.zero;
			body.isKinematic = true;
			BubbleBubblePreCollidesSignal.Dispatch(shot.data, target.data);
		}

		/// <summary>
		/// The physics took away the part of the velocity going into the surface; sending it back
		/// out instead mirrors the velocity the shot came with: 2 * after - before.
		/// </summary>
		private static void Bounce(BubbleBehaviour shot, Collision2D collision)
		{
			var body = shot.Body;
			Vector2 otherVelocity = collision.rigidbody != null ? collision.rigidbody.velocity : Vector2.zero;
			Vector2 before = otherVelocity - collision.relativeVelocity;
			Vector2 reflected = 2f * body.velocity - before;
			if (reflected.sqrMagnitude < 0.0001f)
			{
				reflected = -before;
			}
			body.velocity = reflected.normalized * SHOT_SPEED;
		}

		#endregion

		#region Bodies

		private BubbleBehaviour SpawnBubble(BubbleData bubble, Vector3 position)
		{
			var behaviour = Instantiate(bubblePrefab, transform);
			behaviour.name = "Bubble" + bubble.color;
			behaviour.transform.position = position;
			behaviour.bubblesEngine = this;
			AttachBehaviourToData(bubble, behaviour);
			AttachBehaviourToData(bubble.GridNodeData, behaviour.GetComponent<GridNodeBehaviour>());
			// The look carries the bubble's name too, as it is what shows on the screen.
			behaviour.bubbleAppearance.name = behaviour.name;
			behaviour.bubbleAppearance.Setup(bubble.color);
			return behaviour;
		}

		private static void ConfigureAsShot(BubbleBehaviour behaviour)
		{
			Configure(behaviour, BubbleState.Shot, Layers.PROJECTILES, false, 0f);
		}

		private static void ConfigureAsGrid(BubbleBehaviour behaviour)
		{
			Configure(behaviour, BubbleState.Grid, Layers.GRID, true, 0f);
			behaviour.transform.rotation = Quaternion.identity;
		}

		private static void ConfigureAsFalling(BubbleBehaviour behaviour)
		{
			Configure(behaviour, BubbleState.Falling, Layers.BUBBLES_FALLING, false, 1f);
		}

		private static void Configure(BubbleBehaviour behaviour, BubbleState state, string layer, bool isKinematic, float gravityScale)
		{
			behaviour.physicsState = state;
			behaviour.isInFlight = false;
			behaviour.gameObject.layer = LayerMask.NameToLayer(layer);
			var body = behaviour.Body;
			body.isKinematic = isKinematic;
			body.gravityScale = gravityScale;
			body.velocity = Vector2.zero;
			body.angularVelocity = 0f;
			body.simulated = true;
			behaviour.Collider.isTrigger = false;
			// Only grid bubbles are met before they are touched.
			behaviour.preCollisionTrigger.enabled = state == BubbleState.Grid;
		}

		/// <summary>
		/// The free cell around the target nearest to the shot; if the target has none, the
		/// nearest free cell to the shot.
		/// </summary>
		private IntVector2 FindSnapCell(BubbleBehaviour shot, BubbleBehaviour target)
		{
			Vector2 shotPosition = shot.transform.position;
			IntVector2 targetCell = hexGrid.ToGridPosition(target.transform.position);
			IntVector2 best = hexGrid.ToGridPosition(shotPosition);
			float bestDistance = float.MaxValue;
			foreach (var cell in hexGrid.GetNeighbours(targetCell))
			{
				Vector2 cellPosition = hexGrid.ToWorldPosition(cell);
				float distance = (cellPosition - shotPosition).sqrMagnitude;
				if (distance < bestDistance && hexGrid.IsInside(cell) && IsFree(cellPosition, shot))
				{
					bestDistance = distance;
					best = cell;
				}
			}
			if (bestDistance == float.MaxValue)
			{
				foreach (var cell in hexGrid.GetNeighbours(best))
				{
					Vector2 cellPosition = hexGrid.ToWorldPosition(cell);
					float distance = (cellPosition - shotPosition).sqrMagnitude;
					if (distance < bestDistance && hexGrid.IsInside(cell) && IsFree(cellPosition, shot))
					{
						bestDistance = distance;
						best = cell;
					}
				}
			}
			return best;
		}

		/// <summary>
		/// No grid node but the one ignored has a collider at the position.
		/// </summary>
		private static bool IsFree(Vector2 position, BubbleBehaviour ignored)
		{
			foreach (var nodeCollider in Physics2D.OverlapCircleAll(position, CELL_CHECK_RADIUS))
			{
				if (!TagsHelper.IsConnectableToGrid(nodeCollider.tag) || nodeCollider.gameObject == ignored.gameObject)
				{
					continue;
				}
				var nodeBubble = nodeCollider.GetComponent<BubbleBehaviour>();
				if (nodeBubble == null || nodeBubble.physicsState == BubbleState.Grid)
				{
					return false;
				}
			}
			return true;
		}

		private static Vector2 DirectionOf(float angle)
		{
			float radians = angle * Mathf.Deg2Rad;
			return new Vector2(-Mathf.Sin(radians), Mathf.Cos(radians));
		}

		private static BubbleBehaviour BehaviourOf(BubbleData bubble)
		{
			return GetBehaviourFromData<BubbleBehaviour>(bubble);
		}

		#endregion
	}
}
