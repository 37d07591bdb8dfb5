namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A shard thrown out by an exploding bubble, of that bubble's colour.
	/// </summary>
	public class ShardData : ICompanionCollectible
	{
		public BubbleColor color;
	}
}
