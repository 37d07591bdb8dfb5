/*
 * Resolves a level name to a LevelConfig, which is stored in result once the coroutine ends. An
 * enabled level-name override replaces the name first. A name starting with JSON_PREFIX is decoded
 * inline; otherwise the config is loaded from the current city's content loader, and the shot and
 * goal overrides are patched onto it.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using Alsanor.LitJSON;

using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using System;
using System.Security.Cryptography;

namespace alsanor.spiritbubbles.gameplay
{

	public class LoadLevelConfigCommand : BaseAsyncCommand
	{
		public const string JSON_PREFIX = "!!!JSON:";
		[Inject]
		public ContentService _contentService { private get; set; }

		public LevelConfig result;

		public Coroutine ExecuteAsync(string levelName, LevelTierOverrides overrides)
		{
			return StartCoroutine(Run(levelName, overrides));
		}

		private IEnumerator Run(string levelName, LevelTierOverrides overrides)
		{
			if (overrides.levelName.isEnabled)
			{
				string levelNamePatchValue = overrides.levelName.value;
				string breadcrumbMessage = levelNamePatchValue;
				if (levelNamePatchValue.StartsWith(JSON_PREFIX))
				{
					// Keeps the long encoded payload out of the breadcrumb log.
					breadcrumbMessage = "JSON encoded level";
				}
				SBDebug.AddBreadcrumb("Patching level " + levelName + " to " + breadcrumbMessage);
				levelName = levelNamePatchValue;
			}


			if (levelName.StartsWith(JSON_PREFIX))
			{
				string base64 = levelName.Replace(JSON_PREFIX, string.Empty);
				// Swapping '-' and '_' back to '+' and '/' turns URL-safe Base64 into the alphabet
				// that Convert.FromBase64String accepts.
				string json = Encoding.UTF8.GetString(Convert.FromBase64String(base64.Replace("-", "+").Replace("_", "/")));
				result = JsonMapper.ToObject <LevelConfig>(json);
				// This branch ends before PatchOverrides, so inline levels keep their own shot
				// count and goal.
				yield break;
			}
            
            var loadOperation = _contentService.GetCurrentCityContentLoader().LoadLevelConfig(levelName);
			yield return loadOperation.Await();
			
			var levelConfig = loadOperation.GetResult();
			PatchOverrides(levelConfig, overrides);

			result = levelConfig;
		}

		public static void PatchOverrides(LevelConfig levelConfig, LevelTierOverrides overrides)
		{
			if (overrides.numberOfShots.isEnabled)
			{
				levelConfig.numberOfShots = overrides.numberOfShots.value;
			}

			if (overrides.objectiveGoal.isEnabled)
			{
				levelConfig.objectiveGoal = overrides.objectiveGoal.value;
			}
		}
	}
}
