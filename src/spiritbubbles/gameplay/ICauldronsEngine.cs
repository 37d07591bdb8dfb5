/*
 * Signals collected bubbles and collected shards, one signal for each kind.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ICauldronsEngine : IBaseEngine
    {
        Signal<BubbleData> BubbleCollectedSignal { get; }
        Signal<ShardData> ShardCollectedSignal { get; }
    }
}
