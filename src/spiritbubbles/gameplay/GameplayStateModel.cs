using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// What is in play right now. Changes are made between BeginGameplayStateChangeCommand and
	/// EndGameplayStateChangeCommand; whoever changes the grid or the bubbles sets isDirty, and the
	/// outermost End recomputes the on-screen lists, clears isDirty and reports the change.
	/// </summary>
	public class GameplayStateModel
	{
		public bool isDirty;

		/// <summary>
		/// How deep the Begin/End state change brackets are nested; 0 outside any bracket.
		/// </summary>
		public int stateChangeDepth;

		/// <summary>
		/// The normal shot in flight; null when none is, which unlocks the cannon.
		/// </summary>
		public BubbleData activeShotBubble;

		public List<BubbleData> fallingBubbles = new List<BubbleData>();
		public List<BubbleData> onScreenBubbles = new List<BubbleData>();
		public List<BubbleData> completelyOnScreenBubbles = new List<BubbleData>();

		/// <summary>
		/// Each colour of completelyOnScreenBubbles once.
		/// </summary>
		public List<BubbleColor> completelyOnScreenColors = new List<BubbleColor>();

		/// <summary>
		/// Power-ups launched and not yet exploded or expired.
		/// </summary>
		public List<PowerUpData> activePowerUps = new List<PowerUpData>();
	}
}
