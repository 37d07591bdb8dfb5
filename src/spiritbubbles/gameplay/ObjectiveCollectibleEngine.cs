/*
 * Creates and destroys collectible objects and reports their position and rotation. Creation
 * instantiates the prefab and links both the collectible and its grid node data to behaviours on
 * the instance. It then places the instance at the hex-grid cell and records its start height for
 * physics culling. Destruction undoes both links and destroys the object.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ObjectiveCollectibleEngine : BaseEngine, IObjectiveCollectibleEngine
	{
		public ObjectiveCollectibleBehaviour collectiblePrefab;
		public HexGrid hexGrid;

		public void CreateCollectible(ObjectiveCollectibleData collectible, int gridX, int gridY)
		{
			ObjectiveCollectibleBehaviour collectibleInstance = Instantiate(collectiblePrefab);
			ObjectiveCollectibleBehaviour collectibleBehaviour = collectibleInstance.GetComponent<ObjectiveCollectibleBehaviour>();
			// The prefab must also carry a GridNodeBehaviour for the grid node link.
			GridNodeBehaviour gridNodeBehaviour = collectibleInstance.GetComponent<GridNodeBehaviour>();

			AttachBehaviourToData(collectible, collectibleBehaviour);
			AttachBehaviourToData(collectible.GridNodeData, gridNodeBehaviour);

			collectibleInstance.transform.SetParent(transform);
			collectibleInstance.transform.position = hexGrid.ToWorldPosition(new IntVector2(gridX, gridY));
			// Read after positioning, so it is the world Y of the cell.
			collectible.GridNodeData.physicsCullingInfo.initialYPos = collectibleInstance.transform.position.y;
		}

		public void DestroyCollectible(ObjectiveCollectibleData collectible)
		{
			// The grid link is detached first; detaching the collectible then returns the
			// behaviour whose object is destroyed.
			DetachDataBehaviour<GridNodeData, GridNodeBehaviour>(collectible.GridNodeData);
			DetachDataBehaviour<ObjectiveCollectibleData, ObjectiveCollectibleBehaviour>(collectible).DestroyGameObject();
		}

		public Vector2 GetWorldPosition(ObjectiveCollectibleData data)
		{
			return GetBehaviourFromData<ObjectiveCollectibleBehaviour>(data).transform.position;
		}

		public Quaternion GetRotation(ObjectiveCollectibleData data)
		{
			return GetBehaviourFromData<ObjectiveCollectibleBehaviour>(data).transform.rotation;
		}
	}
}
