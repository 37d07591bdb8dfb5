/*
 * Contract that launches a shard from a position with a direction and angle, and removes it.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IShardsEngine : IBaseEngine
	{
		void LaunchShardFrom(ShardData data, Vector2 position, Vector2 direction, float angle);
		void RemoveShard(ShardData shard);
	}
}
