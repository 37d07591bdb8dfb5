/*
 * Plays the win celebration. It snapshots the cannon state, switches the cannon and companion to
 * their winning animations, starts three sounds and waits for the objective-complete animation. It
 * then keeps running until at least two seconds of real time have passed since it began.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class CelebrationCommand : AsyncCommand
    {
        private const float MINIMUM_CEREMONIAL_TIME = 2f;
        [Inject] public CommandFactory _commandFactory { protected get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public ScoreModel _scoreModel { private get; set; }
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }
        [Inject] public ICompanionEngine _companionEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        protected override IEnumerator Run()
        {
            // Real time is used, so the two second minimum holds even when the game's time scale
            // changes.
            float timeStarted = Time.realtimeSinceStartup;

            _cannonModel.SnapshotStateBeforeFireworks();

            _cannonEngine.PlayCharacterAnimation(CannonCharacterAnimation.Winning);
            _companionEngine.PlayCharacterAnimation(CompanionCharacterAnimation.Winning);

            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.OBJECTIVE_COMPLETE, true);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.FIREWORKS, true);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Voice.RACCOON_CELEBRATION_LEVEL_WON, true);

            yield return _commandFactory.Get<ShowObjectiveCompleteAnimationCommand>().ExecuteAsync();

            // Example: if the animation ends after 1.2 seconds, this loop waits about 0.8 more; if
            // it took 3 seconds, the loop exits at once.
            while (Time.realtimeSinceStartup < timeStarted + MINIMUM_CEREMONIAL_TIME)
            {
                yield return null;
            }
        }
    }
}
