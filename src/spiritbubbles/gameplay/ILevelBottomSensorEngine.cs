/*
 * Contract for a level-bottom sensor with one typed signal for each kind of element it detects.
 * These are spikes, bouncers, string bouncers, grid nodes, flammables, delimiters, mine-cart
 * waypoints and objective balloons.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface ILevelBottomSensorEngine : IBaseEngine
	{
		Signal<SpikesData> SpikesTriggerSignal { get; }
		Signal<BouncerData> BouncerTriggerSignal { get; }
		Signal<StringBouncerData> StringBouncerTriggerSignal { get; }
		Signal<GridNodeData> GridNodeTriggerSignal { get; }
		Signal<FireObjectiveFlammableData> FlammableTriggerSignal { get; }
		Signal<FireObjectiveDelimiterData> DelimiterTriggerSignal { get; }
		Signal<MineCartWaypointData> MineCartWaypointTriggerSignal { get; }
		Signal<ObjectiveBalloonData> ObjectiveBalloonTriggerSignal { get; }
	}
}
