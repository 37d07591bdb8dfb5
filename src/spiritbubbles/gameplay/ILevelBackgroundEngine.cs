/*
 * Contract that binds the level background to a camera with a parallax coefficient.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface ILevelBackgroundEngine : IBaseEngine
	{
		void BindCamera(Camera sceneCamera, float parallaxCoefficient);
	}
}
