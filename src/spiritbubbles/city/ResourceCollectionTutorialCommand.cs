/*
 * Scripts the resource-collection tutorial on one level node. With pinch zoom off, it highlights
 * the resource bar and shows a speech line. It then highlights and selects the level node and
 * unlocks ResourceCollection. Next, it waits for the start-level dialog, explains its resource
 * rewards panel and highlights it. Pinch zoom is re-enabled only after the last step. Each awaited
 * step finishes before the next one begins.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class ResourceCollectionTutorialCommand : AsyncCommand
    {
        [Inject]
        public ICityEngine _cityEngine { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            var focusedNodePath = new NodePath(1, 1, 5);

            _cityEngine.SetPinchZoomEnabled(false);

            yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(focusedNodePath);

            // The resource bar is read straight from the current ResourceBarRoot instance without
            // waiting, unlike the start-level dialog further down.
            var resourcePanelRectTransform = SceneRoot.GetInstance<ResourceBarRoot>().resourceBarPanel.transform as RectTransform;

            yield return _commandFactory.Get<HighlightRectTransformCommand>()
                .ExecuteAsync(resourcePanelRectTransform, HighlightShape.RoundRect, 1f, 1.5f);

            yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
                .ExecuteAsync(CharacterType.Pelican, L.Format(LocaKeys.TUTORIAL_speech_collect_tomatoes));
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.safe_tomatos_continue);

            var levelNodeRect = _cityEngine.ScreenRectOfLevelNode(focusedNodePath);

            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(levelNodeRect,
                HighlightShape.Circle, HighlightConstants.LEVEL_NODE_SCALE);
            _commandFactory.Get<HandleLevelSelectedCommand>().Execute(focusedNodePath);
            
            // The feature is unlocked as soon as the level is selected: before the start dialog
            // appears and before the remaining speech and highlight steps.
            _commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType.ResourceCollection);

            var waitForStartDialogLoading = _commandFactory.Get<WaitForSceneToAppearCommand<CityStartLevelDialogRoot>>();
            yield return waitForStartDialogLoading.ExecuteAsync(0.3f);
            // Non-null here, because the wait returns only after GetInstance has found the dialog.
            CityStartLevelDialogRoot startLevelDialogRoot = waitForStartDialogLoading.LoadedSceneRoot;

            yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
                .ExecuteAsync(CharacterType.Pelican, L.Format(LocaKeys.TUTORIAL_speech_level_food_reward));
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.food_info_continue);

            var rewardsPanelRectTransform = startLevelDialogRoot.resourceRewardsPanel.transform as RectTransform;
            yield return _commandFactory.Get<HighlightRectTransformCommand>()
                .ExecuteAsync(rewardsPanelRectTransform, HighlightShape.RoundRect, 1.1f, 1.5f);

            _cityEngine.SetPinchZoomEnabled(true);
        }
    }
}
