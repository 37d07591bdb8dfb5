using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// The boost packages on sale in the gameplay boost shop, per boost type: the packages, and
	/// the ids of those shown, in shop order.
	/// </summary>
	[System.Serializable]
	public class BoostShopConfig : IConfig
	{
		public List<string> removeHingeBoostsDisplayOrder = new List<string>();
		public List<string> fireballBoostsDisplayOrder = new List<string>();
		public List<string> bombRushBoostsDisplayOrder = new List<string>();

		public List<BoostShopItemConfig> removeHingeBoosts = new List<BoostShopItemConfig>();
		public List<BoostShopItemConfig> fireballBoosts = new List<BoostShopItemConfig>();
		public List<BoostShopItemConfig> bombRushBoosts = new List<BoostShopItemConfig>();

		/// <summary>
		/// An empty list (logged) for a type with no shop.
		/// </summary>
		public List<string> GetDisplayOrder(BoostType boostType)
		{
			switch (boostType)
			{
				case BoostType.RemoveHinge:
					return removeHingeBoostsDisplayOrder;
				case BoostType.Fireball:
					return fireballBoostsDisplayOrder;
				case BoostType.BombRush:
					return bombRushBoostsDisplayOrder;
				default:
					SBDebug.LogError("No boost shop for boost type", boostType.ToString());
					return new List<string>();
			}
		}

		/// <summary>
		/// Null (logged) when the type has no package of that id.
		/// </summary>
		public BoostShopItemConfig GetBoostShopItemConfigForId(BoostType boostType, string id)
		{
			List<BoostShopItemConfig> items;
			switch (boostType)
			{
				case BoostType.RemoveHinge:
					items = removeHingeBoosts;
					break;
				case BoostType.Fireball:
					items = fireballBoosts;
					break;
				case BoostType.BombRush:
					items = bombRushBoosts;
					break;
				default:
					items = null;
					break;
			}

			BoostShopItemConfig item = items != null ? items.Find(entry => entry.id == id) : null;
			if (item == null)
			{
				SBDebug.LogError("No boost shop package " + id + " for boost type", boostType.ToString());
			}
			return item;
		}
	}
}
