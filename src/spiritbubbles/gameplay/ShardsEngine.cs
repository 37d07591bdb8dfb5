using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Shards fly off at a fixed speed in the given direction and fall under gravity until
	/// removed.
	/// </summary>
	public class ShardsEngine : BaseEngine, IShardsEngine
	{
		private const float LAUNCH_SPEED = 4f;

		public ShardBehaviour shardPrefab;

		private readonly Dictionary<ShardData, ShardBehaviour> _shards = new Dictionary<ShardData, ShardBehaviour>();

		/// <summary>
		/// The angle, in degrees, turns the shard's sprite.
		/// </summary>
		public void LaunchShardFrom(ShardData data, Vector2 position, Vector2 direction, float angle)
		{
			var shard = Instantiate(shardPrefab, transform);
			shard.name = "Shard" + data.color;
			shard.transform.position = position;
			shard.transform.rotation = Quaternion.Euler(0f, 0f, angle);
			shard.data = data;
			shard.GetComponent<SpriteRenderer>().color = data.color.ToColor();
			var body = shard.GetComponent<Rigidbody2D>();
			body.isKinematic = false;
			body.gravityScale = 1f;
			body.velocity = direction.normalized * LAUNCH_SPEED;
			_shards[data] = shard;
		}

		public void RemoveShard(ShardData shard)
		{
			ShardBehaviour behaviour;
			if (_shards.TryGetValue(shard, out behaviour))
			{
				_shards.Remove(shard);
				behaviour.data = null;
				behaviour.gameObject.SetActive(false);
				behaviour.DestroyGameObject();
			}
		}
	}
}
