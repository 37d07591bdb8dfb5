/*
 * Contract that creates a lifting balloon from a value object and destroys it by its data.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface ILiftingBalloonEngine : IBaseEngine
	{
		void CreateBalloon(LiftingBalloonEngine.CreateBalloonVO balloon);

		void DestroyBalloon(LiftingBalloonData balloon);
	}
}
