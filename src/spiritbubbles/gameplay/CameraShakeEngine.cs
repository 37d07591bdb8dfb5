using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Shakes the gameplay camera about its view axis, harder the more grid nodes exploded; a few
	/// nodes do not shake it.
	/// </summary>
	public class CameraShakeEngine : BaseEngine, ICameraShakeEngine
	{
		private const int MIN_GRID_NODES = 4;
		private const float DURATION = 0.3f;
		private const float DEGREES_PER_GRID_NODE = 0.3f;
		private const float MAX_DEGREES = 3f;

		public GameplayCameraEngine gameplayCameraEngine;

		private Tween _shake;

		public void ShakeWithGridNodesExploded(int gridNodesCount)
		{
			if (gridNodesCount < MIN_GRID_NODES)
			{
				return;
			}
			// A shake still running is finished first, so the camera goes back to where it was.
			if (_shake != null && _shake.IsActive())
			{
				_shake.Kill(true);
			}
			float strength = Mathf.Min(gridNodesCount * DEGREES_PER_GRID_NODE, MAX_DEGREES);
			_shake = gameplayCameraEngine.GetCamera().transform.DOShakeRotation(DURATION, strength);
		}
	}
}
