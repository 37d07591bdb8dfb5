/*
 * Runs the construction-site and multiple-tier tutorial. It unlocks both features and refreshes
 * the city first, then disables pinch zoom. It focuses and highlights a building node and shows a
 * speech, then moves to a level node, highlights it and forces its selection. Once the start-level
 * dialog appears, its rewards panel is highlighted and a second speech follows. Zoom is then
 * re-enabled and the Restaurants feature unlocked. Funnel steps are tracked after each awaited
 * highlight or speech returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	public class ConstructionSitesAndMultipleTiersTutorialCommand : AsyncCommand
	{
		[Inject]
		public ICityEngine _cityEngine { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		protected override IEnumerator Run()
		{
			_commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType.MultipleTiers);
			_commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType.ConstructionSites);
			// Refreshing with the model after the unlocks lets the city show the newly unlocked
			// features before the camera focuses.
			_cityEngine.UpdateCity(_cityModel);
			_cityEngine.SetPinchZoomEnabled(false);

			// Focus on restaurant node
			NodePath focusedNodePath = new NodePath(1, 1, 8);
			yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

			// Calculate construction site screen rect
			Rect constructionSiteRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(constructionSiteRect, HighlightShape.RoundRect, HighlightConstants.BUILDING_SCALE, 0f);
			// With timeout 0 the highlight waits for a tap, so this step is recorded only after
			// the player taps.
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.restaurant_info_tapped);

			// Show character speech
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>().ExecuteAsync(CharacterType.Pelican, L.Format(LocaKeys.TUTORIAL_speech_recruit_beavers));
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.restaurant_info_continue);

			// Focus on 4-2 node
			focusedNodePath = new NodePath(1, 1, 4);
			yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

			// Calculate 4-2 screen rect
			Rect levelNodeRect = _cityEngine.ScreenRectOfLevelNode(focusedNodePath);
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(levelNodeRect, HighlightShape.Circle, HighlightConstants.LEVEL_NODE_SCALE, 0f);
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level4_2_tapped);

			// Force selection of 4-2
			_commandFactory.Get<HandleLevelSelectedCommand>().Execute(focusedNodePath);

			// Wait for the city levels dialog to appear and tell it what to highlight
			WaitForSceneToAppearCommand<CityStartLevelDialogRoot> waitForStartDialogLoading = _commandFactory.Get<WaitForSceneToAppearCommand<CityStartLevelDialogRoot>>();
			yield return waitForStartDialogLoading.ExecuteAsync(0.3f);
			// LoadedSceneRoot is read only after the wait returns, once the dialog exists.
			var rewardsPanelRectTransform = waitForStartDialogLoading.LoadedSceneRoot.rewardsPanel.transform as RectTransform;
			// Scale 1.4 and a 2 second timeout let the rewards highlight dismiss itself if the
			// player does not tap.
			yield return _commandFactory.Get<HighlightRectTransformCommand>().ExecuteAsync(rewardsPanelRectTransform, HighlightShape.RoundRect, 1.4f, 2f);
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>().ExecuteAsync(CharacterType.Pelican, L.Format(LocaKeys.TUTORIAL_speech_three_parts_level));
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level4_2_beavers_info_continue);

			_cityEngine.SetPinchZoomEnabled(true);
			_commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType.Restaurants);
		}
	}
}
