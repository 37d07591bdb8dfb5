using System;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A bubble placed in the grid at the start. The id (unique in the level) is what ropes,
	/// lifting balloons and logic refer to; hingeType None leaves the bubble without a hinge.
	/// </summary>
	[Serializable]
	public class GridBubbleConfig
	{
		public int id;
		public int gridX;
		public int gridY;
		public ColorGroup colorGroup;
		public HingeType hingeType = HingeType.None;
	}
}
