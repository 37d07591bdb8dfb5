/*
 * Data for one tap target: its world position and hinge data.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class TapTargetData : BehaviourData<TapTargetBehaviour>
	{
		public Vector2 position;
		public HingeData hingeData;
	}
}
