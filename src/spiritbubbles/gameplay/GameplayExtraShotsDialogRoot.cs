/*
 * Runs the dialog that sells extra shots. OnPostConstruct sets the labels and wires the panel's
 * select and cancel signals, and ConfigureExtraShotsPanel passes the packages to the panel.
 * Selecting a package starts BuyRoutine. The _isBuying flag blocks cancelling, the back button and
 * a second purchase while the coins are being spent. A successful spend updates the cannon model
 * and closes the dialog.
 */
using System.Collections;
using TMPro;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Offers packages of extra shots when the shots have run out. Buying one spends its coins,
	/// adds its bubbles to the cannon (in the package's colours, first) and closes with PURCHASED;
	/// giving up closes with CANCELLED.
	/// </summary>
	public class GameplayExtraShotsDialogRoot : AnimatedUnfoldingModalSceneRoot<GameplayExtraShotsDialogRoot.Result>
	{
		/// <summary>
		/// Purchase type written into the spend tracking data.
		/// </summary>
		private const string TRACKING_TYPE = "extra_shots";

		public enum Result
		{
			CANCELLED,
			PURCHASED
		}

		public class PackageConfig
		{
			public string packageName;
			public BubbleColor[] colors;
			public int price;
		}

		public class ExtraShotsPanelConfig
		{
			public PackageConfig[] packages;
		}

		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public CannonModel _cannonModel { private get; set; }
		[Inject] public LevelModel _levelModel { private get; set; }

		public ExtraShotsPanel extraShotsPanel;
		public TextMeshProUGUI headerLabel;
		public TextMeshProUGUI giveUpLabel;

		private bool _isBuying;

		public override void OnPostConstruct()
		{
			base.OnPostConstruct();
			headerLabel.text = L.Format(LocaKeys.SHOP_extra_shots_dialog_header);
			giveUpLabel.text = L.Format(LocaKeys.SHOP_extra_shots_dialog_give_up);
			extraShotsPanel.packageSelectedSignal.AddListener(HandlePackageSelected);
			extraShotsPanel.cancelSignal.AddListener(HandleCancel);
		}

		public void ConfigureExtraShotsPanel(ExtraShotsPanelConfig panelConfig)
		{
			extraShotsPanel.Configure(panelConfig);
		}

		/// <summary>
		/// The back button counts as giving up and is always reported as handled.
		/// </summary>
		protected override bool HandleBackButton()
		{
			HandleCancel();
			return true;
		}

		private void HandleCancel()
		{
			if (!_isBuying)
			{
				Dismiss(Result.CANCELLED);
			}
		}

		private void HandlePackageSelected(PackageConfig package)
		{
			if (!_isBuying)
			{
				StartCoroutine(BuyRoutine(package));
			}
		}

		/// <summary>
		/// The dialog stays open when the coins could not be spent.
		/// </summary>
		private IEnumerator BuyRoutine(PackageConfig package)
		{
			_isBuying = true;
			// Location is empty when the level has no valid tier path.
			string location = _levelModel.gameplayParameters.tierPath.IsValid() ? _levelModel.gameplayParameters.tierPath.ToString() : string.Empty;
			// The number of colours is the number of shots sold.
			var trackingData = new SpendHardCurrencyTrackingData(TRACKING_TYPE, package.colors.Length, package.packageName, package.price, location);
			var spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
			yield return spendCoinsCommand.ExecuteAsync(package.price, trackingData);
			// The flag is cleared before the result is checked, so after a failed spend the player
			// can retry or cancel.
			_isBuying = false;

			if (spendCoinsCommand.WasSuccessful)
			{
				foreach (var color in package.colors)
				{
					_cannonModel.queuedColors.Enqueue(color);
				}
				// A package of 3 colours adds 3 to both counts.
				_cannonModel.shotsLeft += package.colors.Length;
				_cannonModel.extraShotsBought += package.colors.Length;
				// Runs after the queue and shot count are updated.
				_gameplayNoAllocCommands.LoadCannonCommand.Execute();
				Dismiss(Result.PURCHASED);
			}
		}
	}
}
