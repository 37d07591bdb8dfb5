/*
 * Hinge kinds, with None set to -1 so that Normal takes 0 and Golden takes 1.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
	public enum HingeType
	{
		None = -1,
		Normal = 0,
		Golden = 1
	}
}
