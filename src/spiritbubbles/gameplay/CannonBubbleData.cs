namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A bubble loaded in the cannon, current or next; it becomes a shot BubbleData when fired.
	/// </summary>
	public class CannonBubbleData
	{
		public BubbleColor color;
	}
}
