using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Moves the background scene's camera along with the gameplay camera, by the parallax
	/// coefficient: 0.5 moves it half as far, so the background seems further away.
	/// </summary>
	public class LevelBackgroundEngine : BaseEngine, ILevelBackgroundEngine
	{
		public GameplayCameraEngine gameplayCameraEngine;

		private Camera _sceneCamera;
		private float _parallaxCoefficient;
		private Vector3 _sceneCameraStart;
		private Vector3 _gameplayCameraStart;

		public void BindCamera(Camera sceneCamera, float parallaxCoefficient)
		{
			_sceneCamera = sceneCamera;
			_parallaxCoefficient = parallaxCoefficient;
			_sceneCameraStart = sceneCamera.transform.position;
			_gameplayCameraStart = gameplayCameraEngine.GetCamera().transform.position;
		}

		private void LateUpdate()
		{
			if (_sceneCamera == null)
			{
				return;
			}
			Vector3 moved = gameplayCameraEngine.GetCamera().transform.position - _gameplayCameraStart;
			_sceneCamera.transform.position = _sceneCameraStart + new Vector3(moved.x, moved.y, 0f) * _parallaxCoefficient;
		}
	}
}
