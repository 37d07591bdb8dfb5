using System.Collections.Generic;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Picks the level's colours: every resource has its own colour, a colour group that yields a
	/// resource in this level shows that resource's colour, and the other groups get distinct
	/// colours at random, those of no resource first.
	/// </summary>
	public class AssignColorsToGroupsCommand : BaseCommand
	{
		/// <summary>
		/// The colour of each resource, the same in every level.
		/// </summary>
		private static readonly Dictionary<Resource.Type, BubbleColor> RESOURCE_COLORS = new Dictionary<Resource.Type, BubbleColor>
		{
			{ Resource.Type.Common, BubbleColor.Green },
			{ Resource.Type.Rare, BubbleColor.Blue },
			{ Resource.Type.Epic, BubbleColor.Purple }
		};

		[Inject] public BubbleColorModel _bubbleColorModel { private get; set; }

		public void Execute(ResourceRewards resourceRewards)
		{
			BubbleColorModel model = _bubbleColorModel;
			model.allResourcesToColorsMap.Clear();
			foreach (Resource.Type type in Resource.GetAllTypes())
			{
				model.allResourcesToColorsMap[type] = RESOURCE_COLORS[type];
			}

			model.resourceMappings.Clear();
			if (resourceRewards != null && resourceRewards.mappings != null)
			{
				model.resourceMappings.AddRange(resourceRewards.mappings);
			}

			model.groupToColorMap.Clear();
			var usedColors = new List<BubbleColor>();
			foreach (ResourceColorGroupMapping mapping in model.resourceMappings)
			{
				BubbleColor color = model.allResourcesToColorsMap[mapping.resourceType];
				if (!model.groupToColorMap.ContainsKey(mapping.colorGroup) && !usedColors.Contains(color))
				{
					model.groupToColorMap[mapping.colorGroup] = color;
					usedColors.Add(color);
				}
			}

			List<BubbleColor> freeColors = GetShuffledColors(color => !usedColors.Contains(color) && !RESOURCE_COLORS.ContainsValue(color));
			freeColors.AddRange(GetShuffledColors(color => !usedColors.Contains(color) && RESOURCE_COLORS.ContainsValue(color)));
			foreach (ColorGroup colorGroup in System.Enum.GetValues(typeof(ColorGroup)))
			{
				if (!model.groupToColorMap.ContainsKey(colorGroup))
				{
					model.groupToColorMap[colorGroup] = freeColors[0];
					freeColors.RemoveAt(0);
				}
			}
		}

		private static List<BubbleColor> GetShuffledColors(System.Predicate<BubbleColor> filter)
		{
			var colors = new List<BubbleColor>();
			foreach (BubbleColor color in System.Enum.GetValues(typeof(BubbleColor)))
			{
				if (filter(color))
				{
					colors.Add(color);
				}
			}
			for (int i = colors.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				BubbleColor swap = colors[i];
				colors[i] = colors[j];
				colors[j] = swap;
			}
			return colors;
		}
	}
}
