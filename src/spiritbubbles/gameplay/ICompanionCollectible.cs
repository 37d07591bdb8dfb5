namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Something the cauldrons can collect for the companion: a falling bubble or a shard.
	/// </summary>
	public interface ICompanionCollectible
	{
	}
}
