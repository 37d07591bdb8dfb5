/*
 * Data for one story element; elementType selects which prefab the engine instantiates.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayStoryElementData : BehaviourData<GameplayStoryElementBehaviour>
	{
		public GameplayStoryElementType elementType;
	}
}
