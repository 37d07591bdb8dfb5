using System.Collections.Generic;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Which bubble colour each colour group of the level shows, and which colour stands for each
	/// city resource. Set up by AssignColorsToGroupsCommand before the level is built.
	/// </summary>
	public class BubbleColorModel
	{
		/// <summary>
		/// A distinct colour for every ColorGroup value.
		/// </summary>
		public Dictionary<ColorGroup, BubbleColor> groupToColorMap = new Dictionary<ColorGroup, BubbleColor>();

		/// <summary>
		/// The colour of every resource type, whether this level rewards it or not.
		/// </summary>
		public Dictionary<Resource.Type, BubbleColor> allResourcesToColorsMap = new Dictionary<Resource.Type, BubbleColor>();

		/// <summary>
		/// The level's resource rewards: which colour group yields which resource.
		/// </summary>
		public List<ResourceColorGroupMapping> resourceMappings = new List<ResourceColorGroupMapping>();

		/// <summary>
		/// Each colour group that yields a resource in this level, once, in mapping order.
		/// </summary>
		public List<ColorGroup> GetResourceColorGroupsForThisLevel()
		{
			var groups = new List<ColorGroup>();
			foreach (var mapping in resourceMappings)
			{
				if (!groups.Contains(mapping.colorGroup))
				{
					groups.Add(mapping.colorGroup);
				}
			}
			return groups;
		}

		/// <summary>
		/// Each resource type this level yields, once, in mapping order.
		/// </summary>
		public List<Resource.Type> GetResourcesForThisLevel()
		{
			var types = new List<Resource.Type>();
			foreach (var mapping in resourceMappings)
			{
				if (!types.Contains(mapping.resourceType))
				{
					types.Add(mapping.resourceType);
				}
			}
			return types;
		}
	}
}
