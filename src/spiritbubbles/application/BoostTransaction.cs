/*
 * An inventory transaction that, when executed, adds a signed delta to the count of a single boost
 * type.
 */
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
	public class BoostTransaction : BaseInventoryTransaction
	{
		private readonly BoostType _boostType;
		private readonly int _delta;

		public BoostTransaction(BoostType boostType, int delta)
		{
			this._boostType = boostType;
			this._delta = delta;
		}

		public override void Execute(UserInventory inventory)
		{
			inventory.ChangeBoostAmount(this._boostType, this._delta);
		}
	}
}
