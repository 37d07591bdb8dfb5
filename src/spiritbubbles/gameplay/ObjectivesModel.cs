using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The level's objective and how far the player has got; set up by BuildObjectiveCommand.
	/// </summary>
	public class ObjectivesModel
	{
		public ObjectiveType objectiveType;
		public int goal;
		public int progress;

		public bool IsComplete
		{
			get { return progress >= goal; }
		}
	}
}
