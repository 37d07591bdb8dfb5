/*
 * Runs a scripted trader walkthrough. With pinch zoom off, it focuses the camera on one building
 * node, shows a crocodile speech line, records a funnel step, highlights the node's screen
 * rectangle and waits for the trader selection step. It then turns zoom back on and unlocks the
 * Traders feature. Each awaited sub-command completes before the next one begins. Focusing, the
 * rectangle lookup and selection all use the same node path, which is also the path
 * ShowMetagameTutorialCommand checks before choosing the Traders tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.application
{
    public class TradersTutorialCommand : AsyncCommand
    {
        [Inject]
        public ICityEngine _cityEngine { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            var focusedNodePath = new NodePath(1, 1, 10);

            _cityEngine.SetPinchZoomEnabled(false);

            yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath);
            yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
                .ExecuteAsync(CharacterType.Crocodile, L.Format(LocaKeys.TUTORIAL_speech_trader_intro));
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.shop_info_continue);

            var traderRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);
            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(traderRect, HighlightShape.RoundRect, HighlightConstants.BUILDING_SCALE);

            yield return _commandFactory.Get<SelectTraderCommand>().ExecuteAsync(focusedNodePath);

            _cityEngine.SetPinchZoomEnabled(true);
            _commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType.Traders);
        }
    }
}
