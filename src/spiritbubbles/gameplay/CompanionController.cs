/*
 * Feeds collected bubbles and shards into the companion and tries to spawn its power-ups. It
 * subscribes to the cauldron and level-scroll engines' signals and runs commands in response.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

    public class CompanionController : BaseCommandController {

#pragma warning disable 649
        [Inject] public ICauldronsEngine _cauldronsEngine { private get; set; }
        [Inject] public ILevelScrollEngine _levelScrollEngine { private get; set; }
#pragma warning restore 649

        protected override void OnPostConstruct() {
            _cauldronsEngine.BubbleCollectedSignal.AddListener(HandleBubbleCollected);
            _cauldronsEngine.ShardCollectedSignal.AddListener(HandleShardCollected);
            _levelScrollEngine.StoppedScrollingSignal.AddListener(HandleLevelStoppedScrolling);
        }

        /// <summary>
        /// Removes the same three method-group handlers that OnPostConstruct added; delegates built
        /// from the same method and instance compare equal, so each removal matches its
        /// subscription.
        /// </summary>
        protected override void OnDeconstruct() {
            _cauldronsEngine.BubbleCollectedSignal.RemoveListener(HandleBubbleCollected);
            _cauldronsEngine.ShardCollectedSignal.RemoveListener(HandleShardCollected);
            _levelScrollEngine.StoppedScrollingSignal.RemoveListener(HandleLevelStoppedScrolling);
        }

        #region Private methods

        private void HandleBubbleCollected(BubbleData bubble) {
            HandleCollected(bubble);
        }

        private void HandleShardCollected(ShardData shard) {
            HandleCollected(shard);
        }

        /// <summary>
        /// Both collectible kinds share this path. The collect command runs first and the spawn
        /// attempt second, so spawning is tried after each collection is recorded; a scroll stop
        /// triggers only the spawn attempt.
        /// </summary>
        private void HandleCollected(ICompanionCollectible collectible) {
            GetCommand<CollectForCompanionCommand>().Execute(collectible);
            GetCommand<TrySpawningCompanionPowerUpsCommand>().Execute();
        }

        private void HandleLevelStoppedScrolling() {
            GetCommand<TrySpawningCompanionPowerUpsCommand>().Execute();
        }

        #endregion
    }
}
