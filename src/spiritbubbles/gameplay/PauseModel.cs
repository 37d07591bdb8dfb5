/*
 * Keeps the active pause reasons in a list used as a stack: the last entry is the current reason,
 * or None when the list is empty. Duplicates are allowed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class PauseModel
	{
		public bool isChainReactionEffectDisabledByFireworks;

		private readonly List<PauseReason> _pauseStates = new List<PauseReason>(64);

		public PauseModel()
		{
		}

		public PauseReason CurrentPauseReason
		{
			get
			{
				if (_pauseStates.Count == 0)
				{
					return PauseReason.None;
				}
				return _pauseStates[_pauseStates.Count - 1];
			}
		}

		public void PushPauseReason(PauseReason reason)
		{
			_pauseStates.Add(reason);
		}

		public void PopPauseReason(PauseReason reason)
		{
			// Removes the earliest match, not necessarily the top. For example, popping Player
			// from [Player, GameLogic, Player] leaves [GameLogic, Player], so Player stays
			// current; a reason not in the list throws.
			int index = _pauseStates.FindIndex(r => r == reason);
			if (index == -1)
			{
				throw new UnityException("Cannon pop pause stated " + reason + " because there's none such in the list.");
			}

			_pauseStates.RemoveAt(index);

		}
	}
}
