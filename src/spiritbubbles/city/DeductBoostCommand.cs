/*
 * Takes one unit of the boost chosen in Setup out of the inventory, and the base class saves
 * afterwards. Setup must be called before Execute.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    public class DeductBoostCommand : BaseModifyUserDataCommand
    {
        private BoostType _boostType;

        public DeductBoostCommand Setup(BoostType boostType)
        {
            _boostType = boostType;
            return this;
        }

        protected override void ChangeData()
        {
            // None means Setup was skipped or was given None. The check only logs, and the
            // transaction below still runs.
            if (_boostType == BoostType.None)
            {
                SBDebug.LogError("Invalid boost type. Call Setup before Execute.", _boostType.ToString());
            }

            _userDataModel.ModifyInventory(new BoostTransaction(_boostType, -1));
        }
    }
}
