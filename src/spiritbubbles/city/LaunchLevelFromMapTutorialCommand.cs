/*
 * Scripts the first-level tutorial on the city map. With pinch zoom off, it focuses the first
 * level node, shows the pelican's intro and highlights and selects that node. It then waits for
 * the start-level dialog and highlights its play button. Finally, it plays the click sound,
 * unlocks CityMap and starts gameplay for tier 1 of that node.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class LaunchLevelFromMapTutorialCommand : AsyncCommand
    {
        [Inject]
        public ICityEngine _cityEngine { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public ApplicationSignals _applicationSignals { private get; set; }

        protected override IEnumerator Run()
        {
            var firstNodePath = new NodePath(1, 1, 1);

            _cityEngine.SetPinchZoomEnabled(false);

            yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(firstNodePath);

            yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
                .ExecuteAsync(CharacterType.Pelican, L.Format(LocaKeys.TUTORIAL_speech_pelican_intro));
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.pockets_greetings_continue);

            var levelNodeRect = _cityEngine.ScreenRectOfLevelNode(firstNodePath);

            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(levelNodeRect,
                HighlightShape.Circle, HighlightConstants.LEVEL_NODE_SCALE);
            _commandFactory.Get<HandleLevelSelectedCommand>().Execute(firstNodePath);

            // Waits until a CityStartLevelDialogRoot exists plus 0.3 seconds of real time, with
            // input blocked. Only after this is LoadedSceneRoot non-null for the play-button
            // lookup.
            var waitForStartDialogLoading = _commandFactory.Get<WaitForSceneToAppearCommand<CityStartLevelDialogRoot>>();
            yield return waitForStartDialogLoading.ExecuteAsync(0.3f);

            var playButtonRectTransform = waitForStartDialogLoading.LoadedSceneRoot.playButton.transform as RectTransform;
            yield return _commandFactory.Get<HighlightRectTransformCommand>().ExecuteAsync(playButtonRectTransform,
                HighlightShape.Circle, HighlightConstants.LEVEL_NODE_SCALE, 0f);

            // The click sound is played here, once the play-button highlight step has returned.
            _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.BIG_BUTTON_CLICK);
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level1_tapped_play);

            // Unlocked, and therefore saved, before the gameplay parameters are built and the load
            // signal is dispatched.
            _commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType.CityMap);

            // Tier 1 of the first node is the tier whose gameplay parameters are created and sent
            // with loadGameplaySignal.
            var firstTierPath = new TierPath(firstNodePath, 1);
            var gameplayStartParameters = _commandFactory.Get<CreateGameplayParametersCommand>().Execute(firstTierPath);
            _applicationSignals.loadGameplaySignal.Dispatch(gameplayStartParameters);

        }
    }
}
