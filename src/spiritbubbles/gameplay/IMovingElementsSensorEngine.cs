/*
 * Contract that reports whether any moving element is currently sensed.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IMovingElementsSensorEngine : IBaseEngine
	{
		bool HasMovingElements();
	}
}
