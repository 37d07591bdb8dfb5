/*
 * Model of a string bouncer pin: its links and the set of pins it is linked to, which
 * BouncerController trims as links are removed.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class StringBouncerData : BehaviourData<StringBouncerBehaviour>
	{
        // ---------------------------------------------------
        // Member
        // ---------------------------------------------------

		public List<StringBouncerConnectionData> connections = new List<StringBouncerConnectionData>();

		public HashSet<StringBouncerData> adjacentBouncers = new HashSet<StringBouncerData>();
    }
}
