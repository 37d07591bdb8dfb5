using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
	public static class TrackingConstants
	{
		public static class HardCurrency
		{
			/// <summary>
			/// Spending types for coin spending whose type depends on what is bought.
			/// </summary>
			public static class Types
			{
				public static string ForBoost(BoostType boostType)
				{
					return "boost_" + boostType.ToString().ToLowerInvariant();
				}
			}
		}
	}
}
