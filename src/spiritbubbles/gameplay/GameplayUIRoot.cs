/*
 * Gameplay HUD root that bridges gameplay signals and the on-screen views in both directions.
 * Signals on toUI update the top view (score, objective, resources), the score modifier view and
 * the bottom view (boost buttons, companion gauge, pause button), while presses in the bottom view
 * are re-dispatched on fromUI for gameplay code to handle. OnPostConstruct subscribes to all of
 * these, prepares the three boost buttons from the user's inventory and unlock state, and
 * registers as a back-button handler; OnDestroy undoes each step. The back button acts as the
 * pause button while that button is interactable.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayUIRoot : SceneRoot, IBackButtonHandler
	{
		public GameplayTopView topView;
		public GameplayScoreModifiersView scoreModifiersView;
		public GameplayBottomView bottomView;

		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
		[Inject] public UserDataModel _userDataModel { private get; set; }
		[Inject] public FeatureFlags _featureFlags { protected get; set; }

		public override void OnPostConstruct()
		{
			_gameplayUISignals.toUI.updateObjectiveProgress.AddListener(HandleUpdateObjectiveProgress);
			_gameplayUISignals.toUI.updateScore.AddListener(HandleUpdateScore);
			_gameplayUISignals.toUI.updateScoreCombo.AddListener(HandleUpdateScoreCombo);
			_gameplayUISignals.toUI.updateScoreChain.AddListener(HandleUpdateScoreChain);
			_gameplayUISignals.toUI.setBoostButtonActiveMode.AddListener(HandleSetBoostButtonActiveMode);
			_gameplayUISignals.toUI.unlockBoostButton.AddListener(HandleUnlockBoostButton);
			_gameplayUISignals.toUI.setCompanionPowerUpType.AddListener(HandleSetCompanionPowerUpType);
			_gameplayUISignals.toUI.setCompanionGaugeProgress.AddListener(HandleSetCompanionGaugeProgress);
			_gameplayUISignals.toUI.setCompanionGaugeEnabled.AddListener(HandleSetCompanionGaugeEnabled);
			_gameplayUISignals.toUI.setPauseButtonEnabled.AddListener(HandleSetPauseButtonEnabled);
			_gameplayUISignals.toUI.updateGatheredResources.AddListener(HandleUpdateGatheredResources);
			bottomView.pauseButtonSignal.AddListener(HandlePauseButton);
			bottomView.skipButtonDownSignal.AddListener(HandleSkipButtonDown);
			bottomView.beatLevelSignal.AddListener(HandleBeatLevel);

			bottomView.removeHingeButton.button.onClick.AddListener(HandleRemoveHingeButton);
			bottomView.fireballButton.button.onClick.AddListener(HandleFireballButton);
			bottomView.bombRushButton.button.onClick.AddListener(HandleBombRushButton);

			// Each boost button receives the inventory from its own GetInventory call; whether it
			// is locked is decided separately below.
			bottomView.removeHingeButton.SetupWithUserInventory(_userDataModel.GetInventory());
			bottomView.fireballButton.SetupWithUserInventory(_userDataModel.GetInventory());
			bottomView.bombRushButton.SetupWithUserInventory(_userDataModel.GetInventory());

			// Fireball and bomb rush need both their feature flag and the progress unlock, while
			// remove hinge only needs the unlock. For example, with the fireball flag off and
			// FireballBoost unlocked, the fireball button stays locked.
			bool isRemoveHingeUnlocked = _userDataModel.progress.IsFeatureUnlocked(GameFeatureType.RemoveHingeBoost);
			bool isFireballUnlocked = _featureFlags.fireball && _userDataModel.progress.IsFeatureUnlocked(GameFeatureType.FireballBoost);
			bool isBombRushUnlocked = _featureFlags.bombRush && _userDataModel.progress.IsFeatureUnlocked(GameFeatureType.BombRushBoost);
			bottomView.removeHingeButton.SetupIsUnlocked(isRemoveHingeUnlocked);
			bottomView.fireballButton.SetupIsUnlocked(isFireballUnlocked);
			bottomView.bombRushButton.SetupIsUnlocked(isBombRushUnlocked);

			// Popped again in OnDestroy, so the back-button handler stack stays balanced for the
			// lifetime of this root.
			BackButtonHandler.PushBackButtonHandler(this);
		}

		/// <summary>
		/// Mirrors OnPostConstruct: every listener added there is removed here, so the shared
		/// signal objects stop calling back into a destroyed view.
		/// </summary>
		private void OnDestroy()
		{
			bottomView.removeHingeButton.button.onClick.RemoveListener(HandleRemoveHingeButton);
			bottomView.fireballButton.button.onClick.RemoveListener(HandleFireballButton);
			bottomView.bombRushButton.button.onClick.RemoveListener(HandleBombRushButton);
			bottomView.pauseButtonSignal.RemoveListener(HandlePauseButton);
			bottomView.skipButtonDownSignal.RemoveListener(HandleSkipButtonDown);
			bottomView.beatLevelSignal.RemoveListener(HandleBeatLevel);

			_gameplayUISignals.toUI.updateObjectiveProgress.RemoveListener(HandleUpdateObjectiveProgress);
			_gameplayUISignals.toUI.updateScore.RemoveListener(HandleUpdateScore);
			_gameplayUISignals.toUI.updateScoreCombo.RemoveListener(HandleUpdateScoreCombo);
			_gameplayUISignals.toUI.updateScoreChain.RemoveListener(HandleUpdateScoreChain);
			_gameplayUISignals.toUI.setBoostButtonActiveMode.RemoveListener(HandleSetBoostButtonActiveMode);
			_gameplayUISignals.toUI.unlockBoostButton.RemoveListener(HandleUnlockBoostButton);
			_gameplayUISignals.toUI.setCompanionPowerUpType.RemoveListener(HandleSetCompanionPowerUpType);
			_gameplayUISignals.toUI.setCompanionGaugeProgress.RemoveListener(HandleSetCompanionGaugeProgress);
			_gameplayUISignals.toUI.setCompanionGaugeEnabled.RemoveListener(HandleSetCompanionGaugeEnabled);
			_gameplayUISignals.toUI.setPauseButtonEnabled.RemoveListener(HandleSetPauseButtonEnabled);
			_gameplayUISignals.toUI.updateGatheredResources.RemoveListener(HandleUpdateGatheredResources);

			BackButtonHandler.PopBackButtonHandler(this);
		}

		/// <summary>
		/// The three boost handlers differ only in the BoostType they dispatch on the shared
		/// boostButtonPressed signal.
		/// </summary>
		private void HandleRemoveHingeButton()
		{
			_gameplayUISignals.fromUI.boostButtonPressed.Dispatch(BoostType.RemoveHinge);
		}

		private void HandleFireballButton()
		{
			_gameplayUISignals.fromUI.boostButtonPressed.Dispatch(BoostType.Fireball);
		}

		private void HandleBombRushButton()
		{
			_gameplayUISignals.fromUI.boostButtonPressed.Dispatch(BoostType.BombRush);
		}

		private void HandlePauseButton()
		{
			_gameplayUISignals.fromUI.pauseButtonPressed.Dispatch();
		}

		private void HandleSkipButtonDown()
		{
			_gameplayUISignals.fromUI.skipButtonDown.Dispatch();
		}

		private void HandleBeatLevel()
		{
			_gameplayUISignals.fromUI.beatLevel.Dispatch();
		}

		private void HandleUpdateObjectiveProgress(ObjectiveType objectiveType, int progress, int goal)
		{
			topView.UpdateObjectiveProgress(objectiveType, progress, goal);
		}

		private void HandleUpdateScore(int score)
		{
			topView.UpdateScore(score);
		}

		private void HandleUpdateScoreCombo(float modifier)
		{
			scoreModifiersView.UpdateCombo(modifier);
		}

		private void HandleUpdateScoreChain(int chainIndex)
		{
			scoreModifiersView.UpdateChain(chainIndex);
		}

		private void HandleSetBoostButtonActiveMode(BoostType boostType, bool isEnabled)
		{
			bottomView.SetBoostButtonActiveMode(boostType, isEnabled);
		}

		/// <summary>
		/// Only ever unlocks a button here. A BoostType of None or any unmapped value throws in
		/// GetBoostButton.
		/// </summary>
		private void HandleUnlockBoostButton(BoostType boostType)
		{
			GetBoostButton(boostType).SetupIsUnlocked(true);
		}

		private void HandleSetCompanionPowerUpType(PowerUpType type)
		{
			bottomView.companionGaugeView.SetPowerUpIcon(type);
		}

		private void HandleSetCompanionGaugeProgress(float progress)
		{
			bottomView.companionGaugeView.SetProgress(progress);
		}

		/// <summary>
		/// Shows or hides the whole gauge object rather than changing its interactivity.
		/// </summary>
		private void HandleSetCompanionGaugeEnabled(bool isEnabled)
		{
			bottomView.companionGaugeView.gameObject.SetActive(isEnabled);
		}

		/// <summary>
		/// The interactable flag also gates OnBackButton, so disabling the pause button disables
		/// pausing via the back button as well.
		/// </summary>
		private void HandleSetPauseButtonEnabled(bool isEnabled)
		{
			bottomView.pauseButton.interactable = isEnabled;
		}

		public void HandleUpdateGatheredResources(ResourceCollection gatheredResources)
		{
			topView.UpdateGatheredResources(gatheredResources);
		}

		/// <summary>
		/// Follows the same path as tapping pause, but only while the pause button is interactable;
		/// after setPauseButtonEnabled(false), back presses are ignored.
		/// </summary>
		public void OnBackButton()
		{
			if (bottomView.pauseButton.interactable)
			{
				HandlePauseButton();
			}
		}

		/// <summary>
		/// Returns the highlight area of the matching boost button; throws UnityException for None
		/// or any unmapped type.
		/// </summary>
		public RectTransform GetBoostButtonRectangle(BoostType boostType)
		{
			return GetBoostButton(boostType).GetHighlightArea();
		}

		/// <summary>
		/// Maps a BoostType to one of the three bottom-view buttons; None shares the default
		/// branch, so it is rejected like an unknown value.
		/// </summary>
		private GameplayBoostButton GetBoostButton(BoostType boostType)
		{
			switch (boostType)
			{
				case BoostType.RemoveHinge:
					return bottomView.removeHingeButton;
				case BoostType.Fireball:
					return bottomView.fireballButton;
				case BoostType.BombRush:
					return bottomView.bombRushButton;
				case BoostType.None:
				default:
					throw new UnityException("Invalid bost type: " + boostType);
			}
		}
	}
}
