/*
 * Five colour groups, valued 0 through 4 in declaration order.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
	public enum ColorGroup
	{
		Group_0 = 0,
		Group_1 = 1,
		Group_2 = 2,
		Group_3 = 3,
		Group_4 = 4
	}
}
