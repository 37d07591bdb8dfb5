/*
 * Runs the out-of-shots flow after a failed round and reports the result through two public flags
 * that the caller reads once it finishes. It loads the out-of-shots scene, starts its UI if needed
 * and waits for moving gameplay objects. If that wait is aborted by gameplay changes, it asks for
 * a restart. Otherwise it hides the UI and offers extra shots under a game-logic pause, asking to
 * go back to shooting when they are bought. Both flags left false means the round is lost.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveFailedSequenceCommand : AsyncCommand
    {
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public CommandFactory _commandFactory                   { protected get; set; }

        public bool shouldRestartSequence;
        public bool shouldGoBackToShootingState;

        protected override IEnumerator Run()
        {
            yield return _commandFactory.Get<LoadSceneAdditiveCommand<GameplayOutOfShotsRoot>>().ExecuteAsync(null);

            var outOfShotsRoot = SceneRoot.GetInstance<GameplayOutOfShotsRoot>();

            // Keeps the UI and sound from starting twice when the sequence restarts while the
            // scene is still showing.
            if (outOfShotsRoot.IsUISequenceStarted == false)
            {
                outOfShotsRoot.StartOutOfShotsUISequence();
                _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.Gameplay.OUT_OF_SHOTS, true);
            }

            var waitForMovingStuffCommand = _commandFactory.Get<WaitForMovingStuffCommand>();
            yield return waitForMovingStuffCommand.ExecuteAsync();

            if (waitForMovingStuffCommand.WasAbortedDueToGameplayChanges)
            {
                shouldRestartSequence = true;
                yield break;
            }

            yield return outOfShotsRoot.HideOutOfShotsUI();
            
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);

            var extraShotsPurchaseCommand = _commandFactory.Get<ExtraShotsPanelCommand>();
            yield return extraShotsPurchaseCommand.ExecuteAsync();

            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);

            if (extraShotsPurchaseCommand.HasPurchased)
            {
                shouldGoBackToShootingState = true;

                yield break;
            }
        }
    }
}
