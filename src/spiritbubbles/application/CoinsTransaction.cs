/*
 * Adds a signed delta to the inventory's coins. No bound is checked.
 */
namespace alsanor.spiritbubbles.application
{
	public class CoinsTransaction : BaseInventoryTransaction
	{
		private readonly int _delta;

		public CoinsTransaction(int delta)
		{
			this._delta = delta;
		}

		public override void Execute(UserInventory inventory)
		{
			inventory.coins += this._delta;
		}
	}
}
