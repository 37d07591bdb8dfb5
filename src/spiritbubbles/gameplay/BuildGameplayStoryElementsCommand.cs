using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Creates the level's story elements, hidden until a story element switch shows them, and
	/// records them by config id for the logic blocks built later.
	/// </summary>
	public class BuildGameplayStoryElementsCommand : BaseCommand
	{
		[Inject]
		public IGameplayStoryElementEngine _gameplayStoryElementEngine { private get; set; }

		/// <summary>
		/// A repeated id overwrites the earlier entry in the map.
		/// </summary>
		public void Execute(LevelConfig levelConfig, ref Dictionary<int, GameplayStoryElementData> createdStoryElements)
		{
			foreach (GameplayStoryElementConfig storyElementConfig in levelConfig.storyElements)
			{
				var storyElementData = new GameplayStoryElementData
				{
					elementType = storyElementConfig.type
				};
				_gameplayStoryElementEngine.CreateStoryElement(storyElementData, storyElementConfig);
				createdStoryElements[storyElementConfig.id] = storyElementData;
			}
		}
	}
}
