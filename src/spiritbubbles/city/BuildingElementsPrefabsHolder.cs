/*
 * Component-held list pairing element types with gizmo prefabs. GetPrefab returns the first
 * matching pair's prefab and throws a UnityException when no pair matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.city {
	public class BuildingElementsPrefabsHolder : MonoBehaviour {
		[System.Serializable]
		public class TypeGizmoPair {
			
			public BuildingElementType type;
			public BuildingElementGizmo gizmoPrefab;
		}
		
		public List<TypeGizmoPair> prefabsForTypes;

		public BuildingElementGizmo GetPrefab(BuildingElementType type) {
			var pair = prefabsForTypes.Find(e => e.type == type);
			if (pair != null) {
				return pair.gizmoPrefab;	
			}
			
			throw new UnityException("No gizmo prefab found for type: " + type);
		}
	}
}
