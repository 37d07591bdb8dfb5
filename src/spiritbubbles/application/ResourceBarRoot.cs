/*
 * Wires up the resource bar once its dependencies are injected. OnPostConstruct connects the coins
 * label and the lives button to the user's inventory and hooks their buy buttons to open the coins
 * and lives shops. It also points the resource panel at the current city's progress.
 * CountUpResources and CountUpCoins forward to those widgets and return their coroutines, so
 * callers can wait for the animations.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ResourceBarRoot : SceneRoot
    {
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public ConfigService _configService { private get; set; }

        public BuyLivesButton buyLivesButton;
        public BuyCoinsButton buyCoinsButton;
        public ResourceBarPanel resourceBarPanel;
        public ResourceDescriptionConfig resourceDescriptions;

        public override void OnPostConstruct()
        {
            // The lives config is passed to the lives button along with the inventory.
            var config = _configService.GetConfig<LivesConfig>();
            
            buyCoinsButton.coinsLabel.SetupWithUserInventory(_userDataModel.inventory);
            buyCoinsButton.buyButtonPressed.AddListener(HandleBuyCoinsButtonPressed);
            
            buyLivesButton.SetupWithUserInventory(_userDataModel.GetInventory(), config);
            buyLivesButton.buyButtonPressed.AddListener(HandleBuyLivesButtonPressed);
            
            resourceBarPanel.SetupWithCityProgress(_userDataModel.progress.GetCurrentCityProgress(), resourceDescriptions);
        }
       
        public Coroutine CountUpResources(ResourceCollection collection, Vector2 origin)
        {
            return resourceBarPanel.CountUpResources(collection, origin);
        }

        public Coroutine CountUpCoins(int amount, Vector2 origin)
        {
            return buyCoinsButton.coinsLabel.CountUpCoins(amount, origin);
        }

        private void HandleBuyCoinsButtonPressed()
        {
            // Marks the coins shop flow as opened from the resource bar. The other two arguments
            // are given as 0 and an empty string.
            var trackingData = new BuyHardCurrencyFlowTrackingData("resource_bar"
            	, 0, string.Empty);
	        
            _commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(trackingData);
        }

        private void HandleBuyLivesButtonPressed()
        {
            // Opens the lives shop, tagged with the same resource_bar source.
            _commandFactory.Get<ShowLivesShopCommand>().ExecuteAsync("resource_bar");
        }
    }
}
