/*
 * Contract for the fire objective's flammables and delimiters. Flammables are created in batches
 * from FireObjectiveEngine value objects, then lit or unlit, and destroyed by their data.
 * Delimiters follow the same pattern but are opened or closed. A signal carries the flammable and
 * the bubble whenever a bubble hits a flammable.
 */
using System.Collections.Generic;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IFireObjectiveEngine : IBaseEngine
	{
		Signal<FireObjectiveFlammableData, BubbleData> FlammableHitByBubbleSignal { get; }

		void CreateFlammables(List<FireObjectiveEngine.CreateFlammableVO> flammables);
		void ChangeFlammableLitStatus(FireObjectiveFlammableData flammable, bool isLit);
		void DestroyFlammable(FireObjectiveFlammableData flammable);

		void CreateDelimiters(List<FireObjectiveEngine.CreateDelimiterVO> delimiters);
		void ChangeDelimiterOpenStatus(FireObjectiveDelimiterData delimiter, bool isOpen);
		void DestroyDelimiter(FireObjectiveDelimiterData delimiter);
	}
}
