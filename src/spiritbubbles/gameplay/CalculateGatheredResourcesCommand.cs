using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The resources gathered so far: for each of the level's resource mappings, the bubbles of
	/// the mapped group's colour caught by the cauldrons times the resources per bubble, rounded
	/// down. Every resource of the level is listed, at 0 while none is gathered.
	/// </summary>
	public class CalculateGatheredResourcesCommand : BaseCommand
	{
		[Inject] public BubbleColorModel _bubbleColorModel { private get; set; }
		[Inject] public GatheredResourcesModel _gatheredResourcesModel { private get; set; }

		public ResourceCollection Execute()
		{
			var gatheredResources = new ResourceCollection();
			foreach (ResourceColorGroupMapping mapping in _bubbleColorModel.resourceMappings)
			{
				BubbleColor color;
				int amount = 0;
				if (_bubbleColorModel.groupToColorMap.TryGetValue(mapping.colorGroup, out color))
				{
					amount = UnityEngine.Mathf.FloorToInt(_gatheredResourcesModel.GetGatheredBubbles(color) * mapping.resourcesPerDroppedBubble);
				}
				gatheredResources.AddResource(new Resource(mapping.resourceType, amount));
			}
			return gatheredResources;
		}
	}
}
