/*
 * Serializable list mapping element types to prefabs; GetEntryForType returns the first matching
 * entry, or null if none matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.city {
	
	[Serializable]
	public class BuildingElementsConfigEntry {
		public BuildingElementType type;
		public GameObject prefab;
	}
	
	[Serializable]
	public class BuildingElementsConfig {
		public List<BuildingElementsConfigEntry> entries;

		public BuildingElementsConfigEntry GetEntryForType(BuildingElementType type) {

			return entries.Find(e => e.type == type);
		}
	}
}
