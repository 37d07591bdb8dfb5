/*
 * Lit state of a flammable, paired with its view.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class FireObjectiveFlammableData : BehaviourData<FireObjectiveFlammableBehaviour>
	{
		public bool isLit;
	}
}
