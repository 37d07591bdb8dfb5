/*
 * Links a hinge type to the bubble it is attached to.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class HingeData : foundation.BehaviourData<HingeBehaviour>
	{
		public HingeType hingeType;
		public BubbleData connectedBubble;
	}
}
