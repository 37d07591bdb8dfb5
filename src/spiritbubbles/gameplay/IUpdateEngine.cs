/*
 * Contract that sets running and slow-motion states and signals scaled, unscaled and late
 * per-frame updates as well as application pause changes.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IUpdateEngine : IBaseEngine
	{
		void SetRunningState(bool runningState);
		void SetSlowMoState(bool slowMoState);

		Signal<float> UpdateSignal { get; }
		Signal<float> UnscaledUpdateSignal { get; }
		Signal<float> LateUpdateSignal { get; }
		Signal<bool> ApplicationPauseSignal { get; }
	}
}
