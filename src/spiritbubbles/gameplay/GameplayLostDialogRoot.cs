/*
 * Backs the dialog shown after a lost level. Quit dismisses with GoToCity. Replay tries to spend a
 * life and dismisses with Restart only if that succeeds. Buy-lives opens the lives shop for the
 * current tier. Configure must run before a replay press, since the restart routine reads the
 * start parameters it stores. The lives panel is visible only when the matching feature flag is
 * set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayLostDialogRoot : AnimatedUnfoldingModalSceneRoot<GameplayLostDialogRoot.UserAction>
	{
		public enum UserAction { GoToCity, Restart }
		public Button replayButton;
		public Button quitButton;
		public GameObject livesPanel;
		public BuyLivesButton buyLivesButton;
		public GameplayResultsTitlePanel titlePanel;

		private GameplayResultsParameters _gameplayResultsParameters;
		private Coroutine _restartLevelRoutine;
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public UserDataModel _userDataModel { private get; set; }
		[Inject] public ConfigService _configService { private get; set; }
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public FeatureFlags _featureFlags { protected get; set; }

		protected override bool HandleBackButton()
		{
			return false;
		}

		public override void OnPostConstruct()
		{
			base.OnPostConstruct();
			replayButton.onClick.AddListener(HandleReplayButtonPressed);
			quitButton.onClick.AddListener(HandleQuitButtonPressed);
			buyLivesButton.SetupWithUserInventory(_userDataModel.GetInventory(), _configService.GetConfig<LivesConfig>());
			buyLivesButton.buyButtonPressed.AddListener(HandleBuyLivesButtonPressed);
			livesPanel.SetActive(_featureFlags.lifesInLostDialog);
		}

		public void Configure(GameplayResultsParameters data)
		{
			titlePanel.ConfigureTitleToLevel(data);
			_gameplayResultsParameters = data;
		}

		private void HandleQuitButtonPressed()
		{
			Dismiss(UserAction.GoToCity);
		}

		private void HandleReplayButtonPressed()
		{
			// One restart at a time: a press while a life is being spent starts no second one.
			if (_restartLevelRoutine == null)
				_restartLevelRoutine = StartCoroutine(RestartLevelRoutine());
		}

		/// <summary>
		/// Waits for the life-spending command to finish. On success it dismisses with Restart and
		/// leaves the handle set, so later presses start nothing. On failure it clears the handle
		/// so replay can be pressed again.
		/// </summary>
		private IEnumerator RestartLevelRoutine()
		{
			TrySpendingLifeCommand trySpendingLifeCommand = _commandFactory.Get<TrySpendingLifeCommand>();

			yield return trySpendingLifeCommand.ExecuteAsync(_gameplayResultsParameters.startParameters);
			if (trySpendingLifeCommand.WasSuccessful)
			{
				Dismiss(UserAction.Restart);
				yield break;
			}
			_restartLevelRoutine = null;
		}

		void HandleBuyLivesButtonPressed()
		{
			// An invalid tier path leaves the tier empty, and the shop command receives that empty
			// string; its async result is not awaited here.
			string tier = string.Empty;
			if (_levelModel.gameplayParameters.tierPath.IsValid())
			{
				tier = _levelModel.gameplayParameters.tierPath.ToString();
			}
			_commandFactory.Get<ShowLivesShopCommand>().ExecuteAsync(tier);
		}
	}
}
