/*
 * Runs a scripted monument walkthrough. With pinch zoom off, it focuses the camera on one building
 * node, shows a pelican speech line, records a funnel step, highlights the node's screen rectangle
 * and waits for the monument selection step. It then turns zoom back on and unlocks the Monuments
 * feature. Each awaited sub-command finishes before the next starts. The same node path is used
 * for focusing, the rectangle lookup and selection, and it matches the path that
 * ShowMetagameTutorialCommand checks for Monuments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    public class MonumentsTutorialCommand : AsyncCommand
    {
        [Inject]
        public ICityEngine _cityEngine { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            var focusedNodePath = new NodePath(1, 1, 12);

            _cityEngine.SetPinchZoomEnabled(false);

            yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath);
            yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
                .ExecuteAsync(CharacterType.Pelican, L.Format(LocaKeys.TUTORIAL_speech_feed_beavers));
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.monument_info_continue);

            var monumentRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);
            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(monumentRect, HighlightShape.RoundRect, HighlightConstants.BUILDING_SCALE);

            yield return _commandFactory.Get<SelectMonumentCommand>().ExecuteAsync(focusedNodePath);

            _cityEngine.SetPinchZoomEnabled(true);
            _commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType.Monuments);
        }
    }
}
