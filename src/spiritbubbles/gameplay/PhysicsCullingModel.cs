/*
 * Holds the physics-culling state: rope and grid-node lists sorted by initial Y, and a
 * lastLevelTopY that starts at float.MinValue. The remove methods drop an item in constant time
 * through the list node it stores, then clear that reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class PhysicsCullingModel
	{
		public float lastLevelTopY = float.MinValue;
		public LinkedList<RopeData> sortedCulledRopesList = new LinkedList<RopeData>();
		public LinkedList<GridNodeData> sortedCulledGridNodesList = new LinkedList<GridNodeData>();

		public void RemoveGridNode(GridNodeData data)
		{
			var listNode = data.physicsCullingInfo.cullingListNode;
			
			// A node whose List is null has already been removed, so a second call does nothing.
			if(listNode != null && listNode.List != null)
			{
				sortedCulledGridNodesList.Remove(data.physicsCullingInfo.cullingListNode);
				data.physicsCullingInfo.cullingListNode = null;
			}
		}

		public void RemoveRope(RopeData rope)
		{
			var listNode = rope.physicsCullingInfo.cullingListNode;

			if(listNode != null && listNode.List != null)
			{
				sortedCulledRopesList.Remove(rope.physicsCullingInfo.cullingListNode);
				rope.physicsCullingInfo.cullingListNode = null;
			}
		}
	}
}
