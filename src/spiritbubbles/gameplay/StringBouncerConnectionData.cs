/*
 * Model of one link between two string bouncer pins, node1 and node2.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class StringBouncerConnectionData : BehaviourData<StringBouncerConnectionBehaviour>
	{
		public StringBouncerData node1;

		public StringBouncerData node2;
	}
}
