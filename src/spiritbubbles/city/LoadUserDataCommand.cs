/*
 * Loads inventory and then progress from local storage, each creating fresh data when nothing
 * usable is stored. It then saves at once, so both the signed store and the PlayerPrefs backup
 * hold what was loaded or created.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class LoadUserDataCommand : BaseCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public LocalUserDataService _userDataService { private get; set; }

        public void Execute()
        {
            _userDataService.LoadInventory();
            _userDataService.LoadProgress();
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
