using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The cannon's shots, its loaded bubbles and the stack of rules that pick their colours; the
	/// top rule is the one in force.
	/// </summary>
	public class CannonModel
	{
		public int numberOfShotsFromLevelConfig;

		/// <summary>
		/// Shots not yet fired, the loaded current and next bubbles included.
		/// </summary>
		public int shotsLeft;
		public int shotsFired;
		public int extraShotsBought;

		public int shotsLeftBeforeFireworks;
		public int shotsFiredBeforeFireworks;

		public CannonBubbleData currentBubble;
		public CannonBubbleData nextBubble;

		/// <summary>
		/// Colours to load before the rule picks any, e.g. those of bought extra shots.
		/// </summary>
		public Queue<BubbleColor> queuedColors = new Queue<BubbleColor>();

		private readonly List<CannonRule> _cannonRules = new List<CannonRule>();

		public bool IsOutOfShots
		{
			get { return shotsLeft <= 0; }
		}

		/// <summary>
		/// The rule stacked last and not removed; null before the cannon is built.
		/// </summary>
		public CannonRule CurrentCannonRule
		{
			get { return _cannonRules.Count > 0 ? _cannonRules[_cannonRules.Count - 1] : null; }
		}

		public void StackCannonRule(CannonRule cannonRule)
		{
			_cannonRules.Add(cannonRule);
		}

		/// <summary>
		/// Takes the rule out of the stack wherever it is, so the rule below it is in force again
		/// if it was on top.
		/// </summary>
		public void RemoveCannonRule(CannonRule cannonRule)
		{
			_cannonRules.Remove(cannonRule);
		}

		/// <summary>
		/// Keeps the shot counts as they are when the objective is met, so results leave out the
		/// shots spent on fireworks.
		/// </summary>
		public void SnapshotStateBeforeFireworks()
		{
			shotsLeftBeforeFireworks = shotsLeft;
			shotsFiredBeforeFireworks = shotsFired;
		}
	}
}
