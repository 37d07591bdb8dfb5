namespace alsanor.spiritbubbles.gameplay
{
	public class ShardsModel
	{
		/// <summary>
		/// Shards launched and not yet collected or removed.
		/// </summary>
		public int activeShardsCount;
	}
}
