/*
 * Lives shop dialog offering a full refill for a configured coin price, with a coin balance label
 * and a button into the coin shop. A refill spends coins through SpendCoinsCommand. On success it
 * plays a sound, adds one life per configured maximum and closes; a failed spend leaves the dialog
 * open. The tracking location from Configure goes into both the spend data and the coin-shop flow.
 */
using System.Collections;
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.audio;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
	public class ShopLivesRoot : AnimatedModalSceneRoot
	{
		public Button dismissButton;
		public BuyCoinsButton buyCoinsButton;
		public TextMeshProUGUI refillPriceLabel;
		public Button refillLivesButton;
		public TextMeshProUGUI numberOfHeartsLabel;

		private int _refillCost;
		private string _locationForTracking = string.Empty;

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public ConfigService _configService { private get; set; }

		public override void OnPostConstruct()
		{
			// Price and heart count are read once at construction; the labels keep these values
			// while the dialog is open.
			_refillCost = _configService.GetConfig<LivesShopConfig>().refillCost;

			int heartsToRefill = _configService.GetConfig<LivesConfig>().livesMax;

			dismissButton.onClick.AddListener(HandleDismissButtonPressed);
			refillLivesButton.onClick.AddListener(HandleRefillLivesButtonPressed);

			buyCoinsButton.coinsLabel.SetupWithUserInventory(_userDataModel.GetInventory());
			buyCoinsButton.buyButtonPressed.AddListener(HandleCoinsButtonPressed);

			refillPriceLabel.text = L.Format(LocaKeys.SHOP_refill_price_label, _refillCost);
			numberOfHeartsLabel.text = L.Format(LocaKeys.GENERAL_x_label, heartsToRefill);
		}

		public void Configure(string locationForTracking)
		{
			_locationForTracking = locationForTracking;
		}

		private void HandleDismissButtonPressed()
		{
			Dismiss();
		}

		private void HandleRefillLivesButtonPressed()
		{
			StartCoroutine(RefillLivesRoutine());
		}

		private IEnumerator RefillLivesRoutine()
		{
			SpendHardCurrencyTrackingData trackingData =
				new SpendHardCurrencyTrackingData("refill_lives", 1, "refill_lives", _refillCost, _locationForTracking);

			SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();

			// If coins run short, the spend command shows the out-of-coins dialog with this data,
			// and that dialog builds its shop flow from it.
			yield return spendCoinsCommand.ExecuteAsync(_refillCost, trackingData);

			if (spendCoinsCommand.WasSuccessful)
			{
				_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.LIVES_REFILLED, true);

				//poor man's hack to allow multiple lives
				var livesMax = _configService.GetConfig<LivesConfig>().livesMax;
				// AddLiveCommand runs livesMax times; e.g. livesMax 5 adds five lives, each
				// stamped with the current UTC time.
				for (int i = 0; i < livesMax; i++)
				{
					_commandFactory.Get<AddLiveCommand>().Execute(System.DateTime.UtcNow);
				}

				Dismiss();
			}
		}

		private void HandleCoinsButtonPressed()
		{
			var flowTrackingData = new BuyHardCurrencyFlowTrackingData("refill_lives", _refillCost, _locationForTracking);
			// The returned coroutine is not waited on; the shop opens while this dialog stays in
			// place.
			_commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(flowTrackingData);
		}
	}
}
