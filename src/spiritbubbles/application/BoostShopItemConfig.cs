namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// A boost package: how many boosts it gives for how many coins; the id is also tracked.
	/// </summary>
	[System.Serializable]
	public class BoostShopItemConfig
	{
		public string id;
		public int amount;
		public int price;
	}
}
