using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A shard's object: a small body that falls through everything, noticed only by triggers.
	/// </summary>
	[RequireComponent(typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(SpriteRenderer))]
	public class ShardBehaviour : DataBehaviour<ShardData>
	{
		public float radius = 0.15f;

		private void Awake()
		{
			var shardCollider = GetComponent<CircleCollider2D>();
			shardCollider.isTrigger = true;
			shardCollider.radius = radius;
		}
	}
}
