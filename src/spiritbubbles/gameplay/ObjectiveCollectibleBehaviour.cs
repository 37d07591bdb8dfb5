/*
 * Gives the collectible its scan radius for adjacent grid nodes, taken from the radius of its
 * circle collider.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ObjectiveCollectibleBehaviour : DataBehaviour<ObjectiveCollectibleData>, IAdjacentNodeScanner
	{
		public CircleCollider2D circleCollider;

		public float GetAdjacentNodeScanRadius()
		{
			return circleCollider.radius;
		}
	}
}
