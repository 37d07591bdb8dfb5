namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Where a coin purchase flow started: the flow name, the coins the player was short of (0 when
	/// the shop was opened directly) and the location, carried through the payment funnel events.
	/// </summary>
	public class BuyHardCurrencyFlowTrackingData
	{
		public readonly string flow;
		public readonly int coinsRequired;
		public readonly string location;

		public BuyHardCurrencyFlowTrackingData(string flow, int coinsRequired, string location)
		{
			this.flow = flow;
			this.coinsRequired = coinsRequired;
			this.location = location;
		}

		public override string ToString()
		{
			return string.Format("flow: {0}, coins required: {1}, location: {2}", flow, coinsRequired, location);
		}
	}
}
