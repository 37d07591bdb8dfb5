/*
 * Replaces the user's inventory with a fresh one that starts with the configured maximum lives and
 * INITIAL_BOOST_AMOUNT remove-hinge boosts. Nothing is saved here.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.city
{
    public class CreateNewUserInventoryCommand : BaseCommand
    {
        /// <summary>
        /// Starting amount for the remove-hinge boost only; other boosts keep UserInventory's
        /// defaults.
        /// </summary>
        private const int INITIAL_BOOST_AMOUNT = 3;

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }

        public void Execute()
        {
            UserInventory userInventory = new UserInventory();
            userInventory.livesModel.lives = _configService.GetConfig<LivesConfig>().livesMax;
            userInventory.removeHingeBoostAmount = INITIAL_BOOST_AMOUNT;
            _userDataModel.inventory = userInventory;
        }
    }
}
