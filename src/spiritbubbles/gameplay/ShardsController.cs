using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A shard caught by a cauldron is removed and no longer counts as in flight.
	/// </summary>
	public class ShardsController : BaseController
	{
		[Inject] public ShardsModel _shardsModel { private get; set; }
		[Inject] public ICauldronsEngine _cauldronsEngine { private get; set; }
		[Inject] public IShardsEngine _shardsEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_cauldronsEngine.ShardCollectedSignal.AddListener(HandleShardCollected);
		}

		protected override void OnDeconstruct()
		{
			_cauldronsEngine.ShardCollectedSignal.RemoveListener(HandleShardCollected);
		}

		private void HandleShardCollected(ShardData shard)
		{
			_shardsEngine.RemoveShard(shard);
			if (_shardsModel.activeShardsCount > 0)
			{
				_shardsModel.activeShardsCount--;
			}
		}
	}
}
