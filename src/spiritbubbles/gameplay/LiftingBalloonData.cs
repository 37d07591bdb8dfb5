using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A balloon tied to grid nodes; each of those nodes lists it in attachedLiftingBalloons.
	/// </summary>
	public class LiftingBalloonData : BehaviourData<LiftingBalloonBehaviour>
	{
		public List<GridNodeData> connectedGridNodes = new List<GridNodeData>();
	}
}
