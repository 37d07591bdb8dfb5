/*
 * Applies a signed change of delta units to one boost type's count through a BoostTransaction, and
 * the base class saves user data afterwards. Setup supplies the type and the delta and must run
 * before Execute.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    public class ModifyBoostAmountCommand : BaseModifyUserDataCommand
    {
        private BoostType _boostType;
        private int _delta;

        public ModifyBoostAmountCommand Setup(BoostType boostType, int delta)
        {
            _boostType = boostType;
            _delta = delta;
            return this;
        }

        protected override void ChangeData()
        {
            // The check only logs when the type is None; the transaction below still runs.
            if (_boostType == BoostType.None)
            {
                SBDebug.LogError("Invalid boost type. Call Setup before Execute.", _boostType.ToString());
            }

            _userDataModel.ModifyInventory(new BoostTransaction(_boostType, _delta));
        }
    }
}
