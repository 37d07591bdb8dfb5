using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A bubble in the grid, shot or falling (see state). Every bubble owns its grid node from the
	/// start, so a shot bubble can snap into the grid as it is.
	/// </summary>
	public class BubbleData : BehaviourData<BubbleBehaviour>, IGridNodeData, ICompanionCollectible
	{
		public BubbleData()
		{
			GridNodeData = new GridNodeData(this);
		}

		public GridNodeData GridNodeData { get; private set; }

		public BubbleColor color;
		public BubbleState state;

		/// <summary>
		/// The hinge that fixes this bubble to the level; null for a loose bubble.
		/// </summary>
		public HingeData hinge;

		/// <summary>
		/// The power-up sitting on this bubble; null for none.
		/// </summary>
		public PowerUpData powerUp;

		/// <summary>
		/// Seconds a falling bubble has left before it explodes.
		/// </summary>
		public float fallingTimeLeft;

		public bool isOnScreen;
		public bool isCompletelyOnScreen;

		/// <summary>
		/// Shot bubbles: obstacle hits left before the bubble dissolves.
		/// </summary>
		public int livesLeft;

		/// <summary>
		/// Shot bubbles: collisions left to count, see ReduceShotBubbleCollisionsCounterCommand.
		/// </summary>
		public int collisionsCounter;
	}
}
