/*
 * Marks a range of levels in one branch as beaten for CI builds. For each level it unlocks a
 * blocking building if needed, grants the one-time tier rewards and records progress. It then
 * saves user data and resets the application. Every CI_ method is conditional on
 * SPIRIT_BUBBLES_CI, so in other builds the calls to them are removed.
 */
using UnityEngine;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class BeatLevelsCommand : BaseCommand
	{
		private const int VERY_HIGH_SCORE = 99999;
		[Inject] public UserDataModel _userDataModel { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public CityModel _cityModel { private get; set; }
		[Inject] public ConfigService _configService { private get; set; }

		[System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
		public void CI_Execute(int city, int branch, int from, int to, int tiers)
		{
			int maxLevelIndex = GetMaxLevelIndex(branch);
			// Both ends are clamped to 1 through the branch's highest level. For example, from 0
			// and to 50 in a branch whose top level is 12 walks levels 1 to 12. If from ends above
			// to, no level runs, but the save and reset still happen.
			from = Mathf.Clamp(from, 1, maxLevelIndex);
			to = Mathf.Clamp(to, 1, maxLevelIndex);
			for (int level = from; level <= to; ++level)
			{
				NodePath nodePath = new NodePath(city, branch, level);
				CI_UnlockBlockingNodeIfNeeded(nodePath, to);
				CI_GetRewards(nodePath, tiers);
				CI_BeatLevel(nodePath, tiers);
			}

			_commandFactory.Get<SaveUserDataCommand>().Execute();
			ApplicationController.Reset();
		}
		
		private int GetMaxLevelIndex(int branch)
		{
			// Starting at int.MinValue lets any level replace it. If no node belongs to the
			// branch, the result stays int.MinValue.
			int maxLevelIndex = int.MinValue;
			foreach (var node in _cityModel.cityConfig.levelNodes)
			{
				if (node.path.branch == branch)
				{
					if (node.path.level > maxLevelIndex)
					{
						maxLevelIndex = node.path.level;
					}
				}
			}
			return maxLevelIndex;
		}
		
		[System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
		private void CI_GetRewards(NodePath nodePath, int tiers)
		{
			if (_cityModel.GetIfAllTiersAreBeaten(nodePath))
				return;
			
			int currentTier = _cityModel.GetCurrentTier(nodePath);

			// Rewards are granted from the current tier up to and including tiers. With a current
			// tier of 1 and tiers of 3, the rewards for tiers 1, 2 and 3 are awarded.
			for (int i = currentTier; i <= tiers; i++)
			{
				BalancingGeneralConfig general = _configService.GetConfig<BalancingGeneralConfig>();

				LevelTierRewards oneTimeRewards = general.GetOneTimeRewardsByTier(i);
				_commandFactory.Get<AwardOneTimeLevelRewardsCommand>().Execute(oneTimeRewards);
			}
		}
		
		[System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
		private void CI_BeatLevel(NodePath nodePath, int tiers)
		{
			// Records the requested tier count with a score of 99999 as the level's progress.
			LevelProgress progress = new LevelProgress(tiers, VERY_HIGH_SCORE);
			_commandFactory.Get<SetLevelProgressCommand>().Execute(nodePath, progress);
		}
		
		[System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
		private void CI_UnlockBlockingNodeIfNeeded(NodePath nodePath, int to)
		{
			// Writes a fresh BuildingProgress for a level that has a blocking node, but only when
			// the range continues past that level. The last level in the range leaves its blocker
			// untouched.
			if (_cityModel.GetBlockingNodeAt(nodePath) != null && to > nodePath.level)
			{
				BuildingProgress progress = new BuildingProgress();
				_userDataModel.progress.GetCityProgress(nodePath.city).SetBuildingProgress(nodePath, progress);
			}
		}
	}
}
