using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Throws out the shards of an exploded bubble, of its colour: between the current chain
	/// step's minimum and maximum, upward at random.
	/// </summary>
	public class SpawnShardsCommand : BaseNoAllocCommand
	{
		/// <summary>
		/// Largest angle, in degrees, between a shard's direction and straight up.
		/// </summary>
		private const float MAX_ANGLE_FROM_UP = 60f;

		[Inject] public ScoreModel _scoreModel { private get; set; }
		[Inject] public ShardsModel _shardsModel { private get; set; }
		[Inject] public IShardsEngine _shardsEngine { private get; set; }

		public void Execute(Vector2 position, BubbleColor color)
		{
			ChainRewards chainRewards = _scoreModel.CurrentChainRewards;
			if (chainRewards == null)
			{
				return;
			}
			int count = Random.Range(chainRewards.shardsMin, Mathf.Max(chainRewards.shardsMin, chainRewards.shardsMax) + 1);
			for (int i = 0; i < count; i++)
			{
				float angleFromUp = Random.Range(-MAX_ANGLE_FROM_UP, MAX_ANGLE_FROM_UP);
				Vector2 direction = Quaternion.Euler(0f, 0f, angleFromUp) * Vector2.up;
				float rotation = Random.Range(0f, 360f);
				var shard = new ShardData { color = color };
				_shardsModel.activeShardsCount++;
				_shardsEngine.LaunchShardFrom(shard, position, direction, rotation);
			}
		}
	}
}
