/*
 * Loads and starts a level in one coroutine. It loads the level config, copies any resource-reward
 * override into the start parameters, sets the level up and then starts it. Loading and setup are
 * timed as "load_level", labelled with the tier path and flagged when the path is invalid;
 * starting the level falls outside that timing.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using strange.extensions.command.impl;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class GameplayStartupController : BaseCommandController
    {
        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject] public ITrackingService _trackingService { private get; set; }

        /// <summary>
        /// Returns the running coroutine, so the caller can yield on the whole load-and-start
        /// sequence.
        /// </summary>
        public Coroutine SetupAndLoadLevel(GameplayStartParameters data)
        {
            return _coroutineRunner.StartRoutine(SetupAndLoadLevelRoutine(data));
        }

        protected override void OnPostConstruct()
        {
        }

        protected override void OnDeconstruct()
        {
        }

        private IEnumerator SetupAndLoadLevelRoutine(GameplayStartParameters data)
        {
            LevelTierOverrides overrides = data.overrides;
            bool isTierPathValid = data.tierPath.IsValid();
            var trackingCommand = _commandFactory.Get<TrackPerformanceCommand>()
                .Start("load_level", data.tierPath.ToString(), !isTierPathValid);
            var loadConfigCommand = GetCommand<LoadLevelConfigCommand>();
            yield return loadConfigCommand.ExecuteAsync(data.levelName, overrides);
            LevelConfig config = loadConfigCommand.result;

            if (overrides.resourceRewards != null)
            {
                // The override is written into data before SetupLevelCommand receives it, so setup
                // sees the patched rewards.
                data.resourceRewards = overrides.resourceRewards;
                SBDebug.AddBreadcrumb("Patching resource rewards.");
            }

            yield return GetCommand<SetupLevelCommand>().ExecuteAsync(data, config);
            trackingCommand.Stop();

            yield return GetCommand<StartLevelCommand>().ExecuteAsync(config);
        }
    }
}
