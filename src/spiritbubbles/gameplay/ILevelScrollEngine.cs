/*
 * Contract for level scrolling. It is set up with the level height and objective type, then moved
 * or decelerated each step by a time delta. It is queried for the screen top, the culling top and
 * the completion percent. Its signals report starting, stopping, reaching the level top, and each
 * kind of element that stays in its trigger.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Scroll phases, from waiting for the level overview to reaching the ceiling.
	/// </summary>
	public enum LevelScrollState
	{
		WaitingForOverviewToFinish,
		NotTriggered,
		Triggered,
		Moving,
		ReachedCeiling
	}

	public interface ILevelScrollEngine : IBaseEngine
	{
		void Setup(float levelHeight, config.ObjectiveType objectiveType);
		void Move(float dt);
		void StopWithDeceleration(float dt);
		void Stop();
		bool IsMoving();
		float GetCurrentScreenTopY();
		float GetCurrentCullingTopY();
		int GetLevelCompletionPercent();

		float DistanceAllowedToMove { get; }

		Signal StartedScrollingSignal { get; }
		Signal StoppedScrollingSignal { get; }
		Signal<GridNodeData> GridNodeStaysInTriggerSignal { get; }
		Signal ObjectiveBalloonStaysInTriggerSignal { get; }
		Signal DelimiterStaysInTriggerSignal { get; }
		Signal ReachedLevelTopSignal { get; }
		Signal MineCartStaysInTriggerSignal { get; }
		Signal GameplayStoryElementStaysInTriggerSignal { get; }
	}
}
