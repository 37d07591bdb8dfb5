/*
 * Links a balloon to its behaviour and carries a reached-the-top flag that starts false.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ObjectiveBalloonData : BehaviourData<ObjectiveBalloonBehaviour>
	{
		public bool hasReachedTheTop = false;
	}
}
