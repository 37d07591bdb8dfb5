/*
 * Modal pause dialog for gameplay that closes with one of three user actions: continue, restart or
 * quit. After construction it wires the panel's buttons and audio toggles and syncs the toggles
 * with the audio engine; Configure then fills in the tier label and the level objective. The back
 * button and the continue button both close it with Continue. Restart closes it only if spending a
 * life succeeds; otherwise the dialog stays open.
 */
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayPauseDialogRoot : AnimatedUnfoldingModalSceneRoot<GameplayPauseDialogRoot.UserAction>
	{
		public enum UserAction
		{
			Continue,
			Restart,
			Quit
		}

		public GameplayPausePanelView pausePanel;

		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public CannonModel _cannonModel { private get; set; }
		[Inject] public ApplicationSignals _applicationSignals { private get; set; }
		[Inject] public IAudioEngine _audioEngine { private get; set; }
		[Inject] public UserDataModel _userDataModel { private get; set; }
		[Inject] public LevelModel _levelModel { private get; set; }

		public override void OnPostConstruct()
		{
			base.OnPostConstruct();

			pausePanel.restartButton.onClick.AddListener(HandleRestartButton);
			pausePanel.quitButton.onClick.AddListener(HandleQuitButton);
			pausePanel.continueButton.onClick.AddListener(HandleContinueButton);

			pausePanel.musicToggle.onValueChanged.AddListener(HandleToggleMusic);
			pausePanel.sfxToggle.onValueChanged.AddListener(HandleToggleSFX);

			// Assigned after the listeners are added, so if a toggle's current value differs,
			// onValueChanged fires and the handlers pass the same state back to the audio engine.
			pausePanel.musicToggle.isOn = _audioEngine.IsMusicOn();
			pausePanel.sfxToggle.isOn = _audioEngine.IsSfxOn();
		}

		public void Configure(TierPath currentTierPath, ObjectiveType objectiveType, int objectiveGoal)
		{
			// The tier label is only set up for a valid tier path; the objective is shown in every
			// case.
			if(currentTierPath.IsValid())
			{
				bool canSwitchBetweenTiers = _userDataModel.progress.IsFeatureUnlocked(GameFeatureType.MultipleTiers);
				pausePanel.SetupLabel(currentTierPath, canSwitchBetweenTiers);
			} 
			pausePanel.SetLevelObjective(objectiveType, objectiveGoal);
		}

		protected override bool HandleBackButton()
		{
			Dismiss(UserAction.Continue);
			return true;
		}

		private void HandleContinueButton()
		{
			Dismiss(UserAction.Continue);
		}

		private void HandleQuitButton()
		{
			Dismiss(UserAction.Quit);
		}

		private void HandleRestartButton()
		{
			// WasSuccessful is read right after ExecuteAsync returns, without waiting on it; if it
			// is false the dialog simply remains open.
			TrySpendingLifeCommand tryCommand = _commandFactory.Get<TrySpendingLifeCommand>();
			tryCommand.ExecuteAsync(_levelModel.gameplayParameters);
			if (tryCommand.WasSuccessful)
			{
				Dismiss(UserAction.Restart);
			}
		}

		private void HandleToggleMusic(bool value)
		{
			_audioEngine.ToggleMusicVolume(value, 0f);
		}

		private void HandleToggleSFX(bool value)
		{
			_audioEngine.ToggleSfxVolume(value, 0f);
		}
	}
}
