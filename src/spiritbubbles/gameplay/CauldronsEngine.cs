using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The cauldrons at the bottom of the screen: a trigger that collects each falling bubble and
	/// shard once, above a solid bottom (tagged Cauldron) that stops what falls in.
	/// </summary>
	[RequireComponent(typeof(BoxCollider2D))]
	public class CauldronsEngine : BaseEngine, ICauldronsEngine
	{
		public BoxCollider2D cauldronBottom;

		private readonly HashSet<BubbleData> _collectedBubbles = new HashSet<BubbleData>();
		private readonly HashSet<ShardData> _collectedShards = new HashSet<ShardData>();

		public CauldronsEngine()
		{
			BubbleCollectedSignal = new Signal<BubbleData>();
			ShardCollectedSignal = new Signal<ShardData>();
		}

		public Signal<BubbleData> BubbleCollectedSignal { get; private set; }
		public Signal<ShardData> ShardCollectedSignal { get; private set; }

		private void Awake()
		{
			GetComponent<BoxCollider2D>().isTrigger = true;
			cauldronBottom.gameObject.tag = Tags.CAULDRON;
		}

		private void OnTriggerEnter2D(Collider2D otherCollider)
		{
			var bubble = otherCollider.GetComponent<BubbleBehaviour>();
			if (bubble != null)
			{
				if (bubble.physicsState == BubbleState.Falling && bubble.data != null && _collectedBubbles.Add(bubble.data))
				{
					BubbleCollectedSignal.Dispatch(bubble.data);
				}
				return;
			}
			var shard = otherCollider.GetComponent<ShardBehaviour>();
			if (shard != null && shard.data != null && _collectedShards.Add(shard.data))
			{
				ShardCollectedSignal.Dispatch(shard.data);
			}
		}
	}
}
