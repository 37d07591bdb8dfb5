using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A rope between two grid nodes; both nodes list it in attachedRopes.
	/// </summary>
	public class RopeData : BehaviourData<VerletRope>
	{
		public List<GridNodeData> connectedGridNodes = new List<GridNodeData>();

		/// <summary>
		/// A field, not a property: the culling code writes into it in place.
		/// </summary>
		public PhysicsCullingInfo<RopeData> physicsCullingInfo;
	}
}
