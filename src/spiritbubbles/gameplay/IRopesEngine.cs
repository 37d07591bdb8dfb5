/*
 * Contract that creates a rope from its config and data, unculls it, and destroys it.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IRopesEngine : IBaseEngine
	{
		void CreateRope(config.RopeConfig ropeConfig, RopeData rope);
		void UncullRope(RopeData ropeData);
		void DestroyRope(RopeData rope);
	}
}
