/*
 * On a successful purchase, looks up the product's coins shop entry and adds its total coin count
 * to the user's inventory as a coins transaction. It then saves the user data.
 */
using Alsanor.Lambda.Storage;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
	public class PaymentServiceListener : IPaymentServiceListener
	{
		[Inject] public foundation.CommandFactory _commandFactory { private get; set; }
		[Inject] public UserDataModel _userDataModel { private get; set; }
		[Inject] public ConfigService _configService { private get; set; }

		public void OnBuyProductWasSuccessful(string productId)
		{
			var config = _configService.GetConfig<CoinsShopConfig>();
			var entry = config.GetEntryForId(productId);
			var quantity = entry.CalculateTotalCoins();
			_userDataModel.ModifyInventory(new CoinsTransaction(quantity));
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
	}
}
