/*
 * Contract that creates hinges one at a time, destroys them singly or as a list, and gives a
 * hinge's 2D position.
 */
using UnityEngine;
using Alsanor.Signals;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IHingesEngine : IBaseEngine
	{
		void Create(HingeData hinge);
		void Destroy(List<HingeData> hinges);
		void Destroy(HingeData hinge);

		Vector2 GetHingePosition(HingeData hingeData);
	}
}
