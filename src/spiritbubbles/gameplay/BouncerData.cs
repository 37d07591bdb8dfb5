/*
 * Model half of a bouncer, linked to its BouncerBehaviour through BehaviourData.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class BouncerData : BehaviourData<BouncerBehaviour>
	{
	}
}
