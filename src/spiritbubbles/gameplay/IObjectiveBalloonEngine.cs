/*
 * Contract for objective balloons: set up from an array, given a side flame effect, or sent out
 * through the level bottom. Its signals report a bubble passing a balloon and a balloon reaching a
 * new integer height.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IObjectiveBalloonEngine : IBaseEngine
	{
		void Setup(ObjectiveBalloonEngine.SetupBalloonVO[] balloons);
		void ShowSideFlameEffect(ObjectiveBalloonData balloonData);
		void EscapeLevelBottom(ObjectiveBalloonData objectiveBalloon);

		Signal<BubbleData, ObjectiveBalloonData> BubblePassedBalloon { get; }
		Signal<ObjectiveBalloonData, int> BalloonReachedNewHeight { get; }
	}
}
