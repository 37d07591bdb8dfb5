/*
 * Contract exposing the Unity camera used for gameplay.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IGameplayCameraEngine : IBaseEngine
	{
		Camera GetCamera();
	}
}
