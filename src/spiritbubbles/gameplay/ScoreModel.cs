using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The score and its modifiers. The combo counts shots in a row that exploded bubbles and
	/// picks a multiplier; the chain counts the explosions the current shot has caused (chain
	/// reactions included) and picks the chain rewards and the explosion tone.
	/// </summary>
	public class ScoreModel
	{
		public int score;

		/// <summary>
		/// Shots in a row that exploded bubbles; a shot that explodes none resets it to 0.
		/// </summary>
		public int combo;

		/// <summary>
		/// Explosions caused by the shot in play; each new shot resets it to 0.
		/// </summary>
		public int chain;

		/// <summary>
		/// From the scoring config, set up when the level starts; the last entry of each list
		/// also serves every later index.
		/// </summary>
		public List<ChainRewards> chainRewards = new List<ChainRewards>();
		public List<float> comboMultipliers = new List<float>();

		/// <summary>
		/// 0 for the first explosion of a shot (and before it), 1 for the second, and so on.
		/// </summary>
		public int ChainIndex
		{
			get { return Math.Max(0, chain - 1); }
		}

		/// <summary>
		/// 0 for the first scoring shot of a combo (and without one), 1 for the second, and so on.
		/// </summary>
		public int ComboIndex
		{
			get { return Math.Max(0, combo - 1); }
		}

		/// <summary>
		/// The rewards of the current chain step; null when none are set up.
		/// </summary>
		public ChainRewards CurrentChainRewards
		{
			get { return chainRewards.Count == 0 ? null : chainRewards[Math.Min(ChainIndex, chainRewards.Count - 1)]; }
		}

		/// <summary>
		/// The multiplier of the current combo step; 1 when none are set up.
		/// </summary>
		public float CurrentComboMultiplier
		{
			get { return comboMultipliers.Count == 0 ? 1f : comboMultipliers[Math.Min(ComboIndex, comboMultipliers.Count - 1)]; }
		}
	}
}
