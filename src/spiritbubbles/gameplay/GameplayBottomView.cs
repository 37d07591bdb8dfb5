/*
 * Connects the gameplay bottom bar's inputs to ButtonSignals that other code listens to. It also
 * lets callers switch a boost button between its active and inactive looks by BoostType. Awake
 * wires the pause, remove-hinge, skip and beat-level inputs. The skip and beat-level buttons start
 * hidden and are shown again only in builds that define SPIRIT_BUBBLES_CI.
 */
using System.Diagnostics;
using TMPro;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayBottomView : MonoBehaviour
	{
		public Button pauseButton;
		public GameplayBottomSkipButton skipButton;
		public Button beatLevelButton;

		public GameplayCompanionGaugeView companionGaugeView;

		public GameplayBoostButton removeHingeButton;
		public GameplayBoostButton fireballButton;
		public GameplayBoostButton bombRushButton;

		public ButtonSignal removeHingeButtonSignal = new ButtonSignal();
		public ButtonSignal skipButtonDownSignal = new ButtonSignal();
		public ButtonSignal beatLevelSignal = new ButtonSignal();
		public ButtonSignal pauseButtonSignal = new ButtonSignal();


		private void Awake()
		{
			pauseButton.onClick.AddListener(HandlePauseButton);
			removeHingeButton.button.onClick.AddListener(HandleRemoveHingeButton);
			skipButton.isDownSignal.AddListener(HandleSkipButtonDown);
			beatLevelButton.onClick.AddListener(HandleBeatLevelButton);

			skipButton.gameObject.SetActive(false);
			beatLevelButton.gameObject.SetActive(false);
			// Because of the Conditional attribute, this call is removed unless SPIRIT_BUBBLES_CI
			// is defined, so in other builds the hide above stands.
			CI_EnableCheatButtons();
		}

		[Conditional("SPIRIT_BUBBLES_CI")]
		private void CI_EnableCheatButtons()
		{
			skipButton.gameObject.SetActive(true);
			beatLevelButton.gameObject.SetActive(true);
		}

		public void SetBoostButtonActiveMode(BoostType boostType, bool isEnabled)
		{
			switch (boostType)
			{
				case BoostType.RemoveHinge:
					removeHingeButton.SetActiveMode(isEnabled);
					break;
				case BoostType.Fireball:
					fireballButton.SetActiveMode(isEnabled);
					break;
				case BoostType.BombRush:
					bombRushButton.SetActiveMode(isEnabled);
					break;
				// An unknown type only logs an error; no button changes and nothing is thrown.
				default:
					SBDebug.LogError("Unsupported boost type: " + boostType);
					break;
			}
		}

		private void HandlePauseButton()
		{
			pauseButtonSignal.Dispatch();
		}

		private void HandleRemoveHingeButton()
		{
			removeHingeButtonSignal.Dispatch();
		}
		
		private void HandleBeatLevelButton()
		{
			beatLevelSignal.Dispatch();
		}

		private void HandleSkipButtonDown()
		{
			skipButtonDownSignal.Dispatch();
		}
	}
}
