/*
 * Contract that places collectibles at grid coordinates, destroys them, and reports each one's
 * world position and rotation.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IObjectiveCollectibleEngine : IBaseEngine
	{
		void CreateCollectible(ObjectiveCollectibleData collectible, int gridX, int gridY);
		void DestroyCollectible(ObjectiveCollectibleData collectible);

		Vector2 GetWorldPosition(ObjectiveCollectibleData data);
		Quaternion GetRotation(ObjectiveCollectibleData data);
	}
}
