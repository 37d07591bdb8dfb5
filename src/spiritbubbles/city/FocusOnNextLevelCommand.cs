/*
 * After a gameplay session, moves the city view to the following level node when that session just
 * unlocked it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	public class FocusOnNextLevelCommand : BaseAsyncCommand
	{

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		[Inject]
		public ICityEngine _cityEngine {private get; set; }

		public FocusOnNextLevelCommand ()
		{
		}

		public Coroutine ExecuteAsync (GameplayResultsParameters gameplayResultsParameters)
		{
			return StartCoroutine (FocusOnNextNodeRoutine (gameplayResultsParameters));
		}

		private IEnumerator FocusOnNextNodeRoutine (GameplayResultsParameters gameplayResultsParameters)
		{
			// Null results or an invalid tier path end the routine without focusing.
			if (gameplayResultsParameters != null && gameplayResultsParameters.startParameters.tierPath.IsValid ()) {
				var justPlayedTierPath = gameplayResultsParameters.startParameters.tierPath;
				// The next node is the same city and branch with level one higher, e.g. level 4
				// leads to level 5.
				var nextNodePath = new NodePath (justPlayedTierPath.nodePath.city, justPlayedTierPath.nodePath.branch, justPlayedTierPath.nodePath.level + 1);

				// Counts as an unlock only for a completed objective on tier 1, with one-time
				// rewards present and the next level now reported unlocked by the city model.
				bool didUnlockNextNode = gameplayResultsParameters.isObjectiveComplete 
				                        && justPlayedTierPath.tier == 1 
				                        && gameplayResultsParameters.oneTimeRewards != null
				                        && _cityModel.IsLevelUnlocked (nextNodePath);

				if (didUnlockNextNode && _cityModel.cityConfig.GetLevelNodeConfig (nextNodePath) != null) {
					yield return _commandFactory.Get<FocusOnLevelNodeCommand> ().ExecuteAsync (nextNodePath, 0.7f);
				}
			}
		}
	}
}
