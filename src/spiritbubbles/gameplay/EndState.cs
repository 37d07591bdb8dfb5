/*
 * Drives the end of a round once shooting has stopped. It waits for the last shot, and waits for
 * falling bubbles and active boosts only while the objectives are unmet, then checks IsComplete
 * again because those waits can change it. A win hides any out-of-shots UI, plays the celebration
 * and grants rewards. A loss plays the losing animations and runs the failed sequence, which may
 * restart this routine or switch back to shooting. Every outcome that stays here ends with round
 * tracking, a game-logic pause and the results sequence.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.foundation;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class EndState : State
    {
        /// <summary>
        /// Keeps the losing animations from starting again when the routine restarts, and tells the
        /// return-to-shooting path to reset them to idle.
        /// </summary>
        private bool _isCharacterFailAnimationActive;

        [Inject] public CoroutineRunner      _coroutineRunner      { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public CommandFactory       _commandFactory       { private get; set; }
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public ObjectivesModel      _objectivesModel      { private get; set; }
        [Inject] public ICannonEngine        _cannonEngine         { private get; set; }
        [Inject] public ICompanionEngine _companionEngine { private get; set; }
        [Inject] public GameplayUISignals    _gameplayUISignals    { private get; set; }

        protected override void HandleStart(State previousState)
        {
            // Resets an out-of-shots scene left over from an earlier pass, if one is loaded.
            var outOfShotsRoot = SceneRoot.GetInstance<GameplayOutOfShotsRoot>();
            if (outOfShotsRoot != null)
            {
                outOfShotsRoot.Reset();
            }
            StartEndOfLevelRoutine();
        }

        void StartEndOfLevelRoutine()
        {
            _coroutineRunner.StartRoutine(EndOfLevelRoutine());
        }

        IEnumerator EndOfLevelRoutine()
        {
            yield return _commandFactory.Get<WaitForShotBubbleCommand>().ExecuteAsync();

            // When the objectives are already met, these waits are skipped and the celebration
            // follows the landed shot directly.
            if (!_objectivesModel.IsComplete)
            {
                yield return _commandFactory.Get<WaitForFallingBubblesCommand>().ExecuteAsync();
                yield return _commandFactory.Get<WaitForBoostsAndPowerupsCommand>().ExecuteAsync();
            }

            if (_objectivesModel.IsComplete)
            {
                _gameplayUISignals.toUI.setPauseButtonEnabled.Dispatch(false);
                var outOfShotsRoot = SceneRoot.GetInstance<GameplayOutOfShotsRoot>();
                if(outOfShotsRoot != null && outOfShotsRoot.IsUISequenceStarted)
                {
                    yield return outOfShotsRoot.HideOutOfShotsUI();
                }
                yield return _commandFactory.Get<CelebrationCommand>().ExecuteAsync();
            }

            // Results are compiled once and shared by the rewards, the tracking and the results
            // dialog.
            var gameplayResultsParameters = _commandFactory.Get<CompileGameplayResultsCommand>().Execute();

            if (_objectivesModel.IsComplete)
            {
                _commandFactory.Get<CelebrationAndRewardsCommand>()
                    .Execute(gameplayResultsParameters);
            }
            else
            {
                if (!_isCharacterFailAnimationActive)
                {
                    _cannonEngine.PlayCharacterAnimation(CannonCharacterAnimation.Losing);
                    _companionEngine.PlayCharacterAnimation(CompanionCharacterAnimation.Losing);
                    _isCharacterFailAnimationActive = true;
                }

                var objectiveFailedSequenceCommand = _commandFactory.Get<ObjectiveFailedSequenceCommand>();

                yield return objectiveFailedSequenceCommand.ExecuteAsync();

                if (objectiveFailedSequenceCommand.shouldRestartSequence)
                {
                    // A new coroutine takes over from this one. The fail flag stays set, so the
                    // losing animations are not played again.
                    StartEndOfLevelRoutine();
                    yield break;
                }
                else if (objectiveFailedSequenceCommand.shouldGoBackToShootingState)
                {
                    if (_isCharacterFailAnimationActive)
                    {
                        _cannonEngine.PlayCharacterAnimation(CannonCharacterAnimation.Idle);
                        _companionEngine.PlayCharacterAnimation(CompanionCharacterAnimation.Idle);
                        _isCharacterFailAnimationActive = false;
                    }
                    // The results sequence is skipped, because the player continues the same
                    // round.
                    ChangeState(new ShootingState());
                    yield break;
                }
            }

            TrackEndOfRound(gameplayResultsParameters);
            // This routine does not remove the pause, so it stays on through the results sequence.
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);
            yield return _commandFactory.Get<ResultsSequenceCommand>().ExecuteAsync(gameplayResultsParameters);
        }

        void TrackEndOfRound(GameplayResultsParameters gameplayResultsParameters)
        {
            _commandFactory.Get<TrackEndRoundCommand>().Execute(gameplayResultsParameters);
        }
    }
}
