/*
 * A serializable record of one resource transaction. The empty constructor leaves id null and
 * amount zero.
 */
using System;

namespace alsanor.spiritbubbles.application
{
	[Serializable]
	public class ResourceTransactionReceipt
	{
		public string id;
		public Resource.Type type;
		public int amount;

		public ResourceTransactionReceipt()
		{ }

		public ResourceTransactionReceipt(string id, Resource.Type type, int amount)
		{
			this.id = id;
			this.type = type;
			this.amount = amount;
		}
	}
}
