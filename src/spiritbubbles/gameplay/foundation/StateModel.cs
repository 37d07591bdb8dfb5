namespace alsanor.spiritbubbles.gameplay.foundation
{
	/// <summary>
	/// Holds the bottom state of the gameplay state machine; a state that changes into another
	/// hands this place on.
	/// </summary>
	public class StateModel
	{
		public State rootState;
	}
}
