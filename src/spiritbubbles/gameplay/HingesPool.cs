/*
 * A pool of HingeBehaviour instances; all of its logic comes from BehaviourPool.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public class HingesPool : foundation.BehaviourPool<HingeBehaviour>
	{
	}
}
