/*
 * Writes inventory and then progress through LocalUserDataService, which skips either one with a
 * warning when it is null.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class SaveUserDataCommand : BaseCommand
    {
        [Inject]
        public LocalUserDataService _userDataService { private get; set; }

        public virtual void Execute()
        {
            _userDataService.SaveInventory();
            _userDataService.SaveProgress();
        }
    }
}
