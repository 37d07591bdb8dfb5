using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A stop on the mine cart's path. Its collider is a trigger; a bubble in flight (shot or
	/// falling, not one resting in the grid) that enters it counts as a hit. Its look follows its
	/// state.
	/// </summary>
	[RequireComponent(typeof(CircleCollider2D))]
	public class MineCartWaypointBehaviour : DataBehaviour<MineCartWaypointData>
	{
		public SpriteRenderer markerRenderer;

		public Signal<MineCartWaypointData> hitByBubbleSignal = new Signal<MineCartWaypointData>();

		private void Awake()
		{
			gameObject.tag = Tags.MINE_CART_WAYPOINT;
			GetComponent<CircleCollider2D>().isTrigger = true;
		}

		/// <summary>
		/// Passed stops are no longer shown; the next one is lit, brighter once it has been hit.
		/// </summary>
		public void ShowState(MineCartWaypointState state)
		{
			markerRenderer.gameObject.SetActive(state != MineCartWaypointState.Passed);
			switch (state)
			{
				case MineCartWaypointState.NotPassed:
					markerRenderer.color = new Color(1f, 1f, 1f, 0.5f);
					break;
				case MineCartWaypointState.Next:
					markerRenderer.color = Color.yellow;
					break;
				case MineCartWaypointState.NextActivated:
					markerRenderer.color = Color.green;
					break;
			}
		}

		private void OnTriggerEnter2D(Collider2D otherCollider)
		{
			if (data == null || !otherCollider.CompareTag(Tags.BUBBLE))
			{
				return;
			}
			var bubble = otherCollider.GetComponent<BubbleBehaviour>();
			if (bubble != null && bubble.data != null && bubble.data.state != BubbleState.Grid)
			{
				hitByBubbleSignal.Dispatch(data);
			}
		}
	}
}
