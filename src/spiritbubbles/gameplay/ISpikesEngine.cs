/*
 * Contract that creates and removes spikes, and signals when spikes collide with a grid node or a
 * lifting balloon.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ISpikesEngine : IBaseEngine
    {
        void CreateSpikes(SpikesEngine.CreateSpikesVO spikes);
        void RemoveSpikes(SpikesData spikes);

		Signal<GridNodeData> CollidesWithGridNodeSignal { get; }
		Signal<LiftingBalloonData> CollidesWithLiftingBalloonSignal { get; }
    }
}
