using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The grid node view on the object of whatever fills a grid cell (a bubble or a collectible).
	/// </summary>
	public class GridNodeBehaviour : DataBehaviour<GridNodeData>
	{
		/// <summary>
		/// A culled node takes no part in the physics: its body is not simulated, or, without a
		/// body, its colliders are off.
		/// </summary>
		public void SetIsCulled(bool isCulled)
		{
			var body = GetComponent<Rigidbody2D>();
			if (body != null)
			{
				body.simulated = !isCulled;
				return;
			}
			foreach (var nodeCollider in GetComponents<Collider2D>())
			{
				nodeCollider.enabled = !isCulled;
			}
		}
	}
}
