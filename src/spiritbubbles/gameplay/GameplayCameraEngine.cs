using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Holds the scene's gameplay camera.
	/// </summary>
	public class GameplayCameraEngine : BaseEngine, IGameplayCameraEngine
	{
		public Camera gameplayCamera;

		public Camera GetCamera()
		{
			return gameplayCamera;
		}
	}
}
