using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Alsanor.LitJSON;
using alsanor.spiritbubbles.city;
using Alsanor.Services.Core.Data;

namespace alsanor.spiritbubbles.application
{
	[Serializable]
	public class TutorialsProgress
	{
		public List<GameFeatureType> unlockedFeatures = new List<GameFeatureType>();
	}

	public class UserDataModel
	{
		public UserInventory inventory;
		public UserProgress progress;

		public IUserInventoryReadonly GetInventory()
		{
			return this.inventory;
		}

		public void ModifyInventory(BaseInventoryTransaction transaction)
		{
			transaction.Execute(this.inventory);
		}
	}

	public abstract class BaseInventoryTransaction
	{
		public abstract void Execute(UserInventory inventory);
	}

	[Serializable]
	public class UserInventory : IUserInventoryReadonly
	{
		private static class FormatVersion
		{
			public const int NUMBER = 1;
		}

		public int coins;
		public int removeHingeBoostAmount;
		public int fireballBoostAmount;
		public int bombRushBoostAmount;
		public LivesModel livesModel = new LivesModel();

		public int GetCoins()
		{
			return this.coins;
		}

		public int GetLives()
		{
			return this.livesModel.lives;
		}

		public int GetBoostAmount(gameplay.BoostType boostType)
		{
			switch (boostType)
			{
				case gameplay.BoostType.RemoveHinge: return this.removeHingeBoostAmount;

				case gameplay.BoostType.Fireball: return this.fireballBoostAmount;

				case gameplay.BoostType.BombRush: return this.bombRushBoostAmount;

				default: SBDebug.LogError("Invalid boost type", boostType.ToString()); break;
			}

			return 0;
		}

		public void ChangeBoostAmount(gameplay.BoostType boostType, int delta)
		{
			switch (boostType)
			{
				case gameplay.BoostType.RemoveHinge: this.removeHingeBoostAmount += delta; break;

				case gameplay.BoostType.Fireball: this.fireballBoostAmount += delta; break;

				case gameplay.BoostType.BombRush: this.bombRushBoostAmount += delta; break;

				default: SBDebug.LogError("Invalid boost type", boostType.ToString()); break;
			}
		}

		public DateTime GetNextIncrementTime()
		{
			return this.livesModel.nextIncrementTime;
		}

		public JsonSerializedSBSData ToSbsData()
		{
			return new JsonSerializedSBSData(JsonMapper.ToJson(this), FormatVersion.NUMBER);
		}

		public static UserInventory FromSbsData(ISbsData sbsData)
		{
			if (sbsData == null)
			{
				throw new UnityException("sbsData was null");
			}

			if (sbsData.Data == null)
			{
				throw new UnityException("sbsData.Data was null");
			}

			if (sbsData.FormatVersion > FormatVersion.NUMBER)
			{
				#if SPIRIT_BUBBLES_CI
				SBDebug.LogWarning("FormatVersion warning");
				#else
				throw new UnityException("FormatVersion of foreign UserInventory was higher.");
				#endif
			}
			
			UserInventory ret = JsonMapper.ToObject<UserInventory>(sbsData.Data);
			if (ret ==null)
				throw new UnityException("Could not load user inventory");
			
			return ret;
		}
	}

	[Serializable]
	public class UserProgress
	{
		private static class FormatVersion
		{
			public const int NUMBER = 1;
		}

		public int citiesOpen = 1;
		public int currentCity = 1;
		public Dictionary<string /* cityIndex */, CityProgress> cityProgresses = new Dictionary<string, CityProgress>();
		public TutorialsProgress tutorialsProgress = new TutorialsProgress();

		public CityProgress GetCurrentCityProgress()
		{
			return this.GetCityProgress(this.currentCity);
		}

		public CityProgress GetCityProgress(int cityIndex)
		{
			string key = cityIndex.ToString();
			if (this.cityProgresses.ContainsKey(key) == false)
			{
				this.cityProgresses[key] = new CityProgress();
			}

			return this.cityProgresses[key];
		}

		public int GetMaxLevelOnMainBranchOfCurrentCity()
		{
			int currentCityId = this.currentCity;
			CityProgress cityProgress = this.GetCurrentCityProgress();

			int amountOfLevelsInCurrentCity = cityProgress.levelsProgress.Count;
			int idOfHighestLevelInCity = 0;
			for (int levelId = 1; levelId <= amountOfLevelsInCurrentCity; levelId++)
			{
				NodePath levelPath = new NodePath(currentCityId, BranchConstants.MAIN_BRANCH, levelId);
				LevelProgress levelProgress = cityProgress.GetLevelProgress(levelPath);
				if (levelProgress != null)
				{
					idOfHighestLevelInCity = levelId;
				}
				else
				{
					break;
				}
			}

			return idOfHighestLevelInCity;
		}
		
		public void UnlockGameFeature(GameFeatureType featureType)
		{
			if (!tutorialsProgress.unlockedFeatures.Contains(featureType))
			{
				tutorialsProgress.unlockedFeatures.Add(featureType);
			}
		}

		public bool IsFeatureUnlocked(GameFeatureType featureType)
		{
			return tutorialsProgress.unlockedFeatures.Contains(featureType);
		}

		public JsonSerializedSBSData ToSbsData()
		{
			return new JsonSerializedSBSData(JsonMapper.ToJson(this), FormatVersion.NUMBER);
		}

		public static bool IsSbsDataNewerThanSupported(ISbsData sbsData)
		{
			return sbsData.FormatVersion > FormatVersion.NUMBER;
		}

		public static UserProgress FromSbsData(ISbsData sbsData)
		{
			if (sbsData == null)
			{
				throw new UnityException("sbsData was null");
			}

			if (sbsData.Data == null)
			{
				throw new UnityException("sbsData.Data was null");
			}

			if (sbsData.FormatVersion > FormatVersion.NUMBER)
			{
				#if SPIRIT_BUBBLES_CI
				SBDebug.LogWarning("FormatVersion warning");
				#else
				throw new UnityException("FormatVersion of foreign UserProgress was higher.");
				#endif
			}
            var ret = JsonMapper.ToObject<UserProgress>(sbsData.Data);
            if (ret == null)
                throw new UnityException("Could not load user progress");

            return ret;
		}

		public static UserProgress MergeUserProgress(UserProgress localProgress, UserProgress remoteProgress)
		{
			UserProgress mergedProgress = new UserProgress();

			mergedProgress.citiesOpen = Mathf.Max(localProgress.citiesOpen, remoteProgress.citiesOpen);
			mergedProgress.currentCity = Mathf.Max(localProgress.currentCity, remoteProgress.currentCity);

			mergedProgress.tutorialsProgress.unlockedFeatures.AddRange(localProgress.tutorialsProgress.unlockedFeatures);
			mergedProgress.tutorialsProgress.unlockedFeatures.AddRange(remoteProgress.tutorialsProgress.unlockedFeatures);
			mergedProgress.tutorialsProgress.unlockedFeatures = mergedProgress.tutorialsProgress.unlockedFeatures.Distinct().ToList();

			mergedProgress.cityProgresses = MergeHelper.MergeWithoutConflictHandling(localProgress.cityProgresses, remoteProgress.cityProgresses, CityProgress.MergeCityProgress);

			return mergedProgress;
		}

		#region CI debug methods

		[Conditional("SPIRIT_BUBBLES_CI")]
		public void CI_DumpDebugInfo()
		{
			string dump = string.Empty;

			dump += "Cities open:" + this.citiesOpen + "\n";
			dump += "Current city:" + this.currentCity + "\n";

			foreach (KeyValuePair<string, CityProgress> cityProgressPair in this.cityProgresses)
			{
				dump += "City: " + cityProgressPair.Key + " : ";
				dump += cityProgressPair.Value.ToString();
			}
		}

		#endregion
	}
}
