/*
 * Adds the coins from a level tier's rewards to the user's inventory as a coin transaction. A null
 * rewards object is ignored, and nothing is saved here.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class AwardOneTimeLevelRewardsCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        public void Execute(LevelTierRewards rewards)
        {
            if (rewards != null)
                _userDataModel.ModifyInventory(new CoinsTransaction(rewards.coins));
        }
    }
}
