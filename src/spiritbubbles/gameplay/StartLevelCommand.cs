/*
 * Starts a level that has already been loaded. It fires the level-start logic triggers, starts the
 * ambience and round tracking, lifts the game-logic pause, loads the cannon after a fixed update
 * and hides the loading screen. It then shows the level overview, timed as "level_overview", and
 * the objective dialog under a short pause unless the level skips it. Finally it fires the late
 * level-start triggers and installs a new ShootingState as the root state, starting it with the
 * injector.
 */
using System.Collections;
using JetBrains.Annotations;
using strange.extensions.injector.api;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class StartLevelCommand : BaseAsyncCommand
    {
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public CommandFactory           _commandFactory           { private get; set; }
        [Inject] public IInjectionBinder         _injectionBinder          { private get; set; }
        [Inject] public StateModel               _stateModel               { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }

        /// <summary>
        /// Returns the coroutine, so GameplayStartupController can yield until the root state has
        /// started.
        /// </summary>
        public Coroutine ExecuteAsync(LevelConfig config)
        {
            return StartCoroutine(Run(config));
        }

        private IEnumerator Run(LevelConfig config)
        {
            SBDebug.AddBreadcrumb("Gameplay start");
            _commandFactory.Get<FireLogicTriggerBlocksCommand>().Execute(LogicTriggerType.LevelStart);
            _commandFactory.Get<PlayAmbienceSoundCommand>().Execute();
            _commandFactory.Get<TrackStartRoundCommand>().Execute();
            // The pause is lifted before the loading screen hides, so the overview runs unpaused.
            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);

            // Waited on, so the loading screen hides only after the cannon has loaded.
            yield return _coroutineRunner.StartCoroutine(LoadCannonProperlyRoutine());

            _commandFactory.Get<HideLoadingScreenCommand>().Execute();

            bool isTierPathValid = _levelModel.gameplayParameters.tierPath.IsValid();
            var trackingCommand = _commandFactory.Get<TrackPerformanceCommand>().Start("level_overview",
                _levelModel.gameplayParameters.tierPath.ToString(), !isTierPathValid);
            yield return _commandFactory.Get<ShowLevelOverviewCommand>().ExecuteAsync();
            trackingCommand.Stop();

            // The SkipObjectiveDialog override skips the dialog and its pause together, so no
            // pause is added or removed.
            if (!IsLevelObjectiveDialogBlocked())
            {
                _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);
                var dialogCommand = _commandFactory.Get<ShowModalDialogCommand<GameplayObjectiveDialogRoot>>();
                yield return dialogCommand.ExecuteAsync(
                    gameplayObjectiveDialogRoot => { gameplayObjectiveDialogRoot.ShowLevelObjective(config); });
                _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);
            }

            _commandFactory.Get<FireLogicTriggerBlocksCommand>().Execute(LogicTriggerType.LateLevelStart);
            // The root state is replaced only after the late triggers have fired, so whatever they
            // set is in place when shooting begins.
            _stateModel.rootState = new ShootingState();
            _stateModel.rootState.Start(_injectionBinder.injector);
        }

        [PublicAPI]
        private bool IsLevelObjectiveDialogBlocked()
        {
            return _levelModel.levelFeatureOverrides.IsSet(LevelFeatureOverride.SkipObjectiveDialog);
        }

        private IEnumerator LoadCannonProperlyRoutine()
        {
            //Cannon properties are sometimes overridden in the last frame of a transition, so we wait till the next fixed update and just to be sure do it again.
            yield return new WaitForFixedUpdate();
            _gameplayNoAllocCommands.LoadCannonCommand.Execute();
        }
    }
}
