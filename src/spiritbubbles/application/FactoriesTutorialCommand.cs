/*
 * Runs the factory tutorial as one awaited sequence. With pinch zoom off, it focuses the camera on
 * a building node, shows the pelican's speech, highlights the building's current screen rect and
 * then selects that factory. Zoom is re-enabled and the Factories feature is unlocked only after
 * every step has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class FactoriesTutorialCommand : AsyncCommand
	{
		[Inject]
		public ICityEngine _cityEngine { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		protected override IEnumerator Run()
		{
			// Focus on milk factory node
			NodePath focusedNodePath = new NodePath(1, 1, 18);
			_cityEngine.SetPinchZoomEnabled(false);
			yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);		

			// Show character speech
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>().ExecuteAsync(CharacterType.Pelican, L.Format(LocaKeys.TUTORIAL_speech_rebuilding));

			// Calculate factory screen rect and show highlight
			Rect factoryRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);
			// A timeout of 0 keeps the highlight open until the player taps it.
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(factoryRect, HighlightShape.RoundRect, HighlightConstants.BUILDING_SCALE, 0f);

			// Select factory
			yield return _commandFactory.Get<SelectFactoryCommand>().ExecuteAsync(focusedNodePath, BuildingSelectionType.Building);
			_cityEngine.SetPinchZoomEnabled(true);
			_commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType.Factories);
		}
	}
}
