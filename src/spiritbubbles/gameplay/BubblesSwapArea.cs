using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The two round areas of the cannon, around its loaded and its queued bubble, where a tap
	/// swaps the two.
	/// </summary>
	public class BubblesSwapArea : MonoBehaviour
	{
		public struct Data
		{
			public Vector3 loadedBubbleSwapAreaCenter;
			public float loadedBubbleSwapAreaRadius;
			public Vector3 queuedBubbleSwapAreaCenter;
			public float queuedBubbleSwapAreaRadius;
		}

		public Transform loadedBubble;
		public Transform queuedBubble;
		public float loadedBubbleSwapAreaRadius = 0.8f;
		public float queuedBubbleSwapAreaRadius = 0.8f;

		public Data GetData()
		{
			return new Data
			{
				loadedBubbleSwapAreaCenter = loadedBubble.position,
				loadedBubbleSwapAreaRadius = loadedBubbleSwapAreaRadius,
				queuedBubbleSwapAreaCenter = queuedBubble.position,
				queuedBubbleSwapAreaRadius = queuedBubbleSwapAreaRadius
			};
		}

		public bool Contains(Vector2 worldPosition)
		{
			return ((Vector2)loadedBubble.position - worldPosition).magnitude <= loadedBubbleSwapAreaRadius
				|| ((Vector2)queuedBubble.position - worldPosition).magnitude <= queuedBubbleSwapAreaRadius;
		}
	}
}
