namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// One spending of coins: what kind of spending, how many items of which name, the coins it
	/// cost and where it happened.
	/// </summary>
	public class SpendHardCurrencyTrackingData
	{
		public readonly string type;
		public readonly int quantity;
		public readonly string itemName;
		public readonly int coinsSpent;
		public readonly string location;

		public SpendHardCurrencyTrackingData(string type, int quantity, string itemName, int coinsSpent, string location)
		{
			this.type = type;
			this.quantity = quantity;
			this.itemName = itemName;
			this.coinsSpent = coinsSpent;
			this.location = location;
		}
	}
}
