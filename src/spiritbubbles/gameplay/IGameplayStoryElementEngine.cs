/*
 * Contract for a level's story elements. Each is created from its data and config, then shown or
 * hidden by that data.
 */
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IGameplayStoryElementEngine : IBaseEngine
	{
		void CreateStoryElement(GameplayStoryElementData elementData, GameplayStoryElementConfig config);
		void ShowStoryElement(GameplayStoryElementData elementData);
		void HideStoryElement(GameplayStoryElementData elementData);
	}
}
