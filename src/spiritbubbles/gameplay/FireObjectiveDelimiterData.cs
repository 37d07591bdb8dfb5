using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The barrier above a fire objective room; it opens once the room is done.
	/// </summary>
	public class FireObjectiveDelimiterData : BehaviourData<FireObjectiveDelimiterBehaviour>
	{
		public bool isOpen;
	}
}
