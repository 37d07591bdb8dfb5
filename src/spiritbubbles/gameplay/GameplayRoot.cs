using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Root of the gameplay scene; whoever opens the scene starts the level through it.
	/// </summary>
	public class GameplayRoot : SceneRoot
	{
		[Inject] public GameplayStartupController _gameplayStartupController { private get; set; }

		public Coroutine SetupAndLoadLevel(GameplayStartParameters data)
		{
			return _gameplayStartupController.SetupAndLoadLevel(data);
		}
	}
}
