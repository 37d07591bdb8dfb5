/*
 * Links spikes to their behaviour and adds no state of its own.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class SpikesData : BehaviourData<SpikesBehaviour>
	{
	}
}
