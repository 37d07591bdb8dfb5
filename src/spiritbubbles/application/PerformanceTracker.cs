/*
 * Times one operation: Run records the real-time clock and frame count, and StopTracker subtracts
 * them from the current values into a read-only result. The result is flagged worth reporting when
 * the duration reached the minimum; the tracker itself never changes, so each StopTracker call
 * measures from the same start.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Measures one operation from Run to StopTracker in real time and frames.
	/// </summary>
	public class PerformanceTracker
	{
		private readonly string _operation;
		private readonly string _parameter;
		private readonly float _minDuration;
		private readonly float _startTime;
		private readonly int _startFrame;

		private PerformanceTracker(string operation, string parameter, float minDuration)
		{
			_operation = operation;
			_parameter = parameter;
			_minDuration = minDuration;
			// Time.realtimeSinceStartup ignores timeScale, so slow motion or a pause does not
			// shorten the measured time.
			_startTime = Time.realtimeSinceStartup;
			_startFrame = Time.frameCount;
		}

		/// <summary>
		/// minDuration: results that took less time (seconds) are not worth reporting.
		/// </summary>
		public static PerformanceTracker Run(string operation, string parameter, float minDuration)
		{
			return new PerformanceTracker(operation, parameter, minDuration);
		}

		public PerformanceTrackerResult StopTracker()
		{
			float duration = Time.realtimeSinceStartup - _startTime;
			// Example: minDuration 0.5, stopped 0.5 s after Run, gives isWorthReporting true,
			// since the test is >= rather than >.
			return new PerformanceTrackerResult(_operation, _parameter, duration, Time.frameCount - _startFrame, duration >= _minDuration);
		}
	}

	public class PerformanceTrackerResult
	{
		public readonly string operation;
		public readonly string parameter;
		public readonly float duration;
		public readonly int frames;
		public readonly bool isWorthReporting;

		public PerformanceTrackerResult(string operation, string parameter, float duration, int frames, bool isWorthReporting)
		{
			this.operation = operation;
			this.parameter = parameter;
			this.duration = duration;
			this.frames = frames;
			this.isWorthReporting = isWorthReporting;
		}
	}
}
