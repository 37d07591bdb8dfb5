/*
 * Contract for gameplay input: drags with their state and taps arrive as signals, and LockInput
 * returns a token that UnlockInput takes back.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IGameplayInputEngine : IBaseEngine
	{
		BlockGameplayInputToken LockInput();
		void UnlockInput(BlockGameplayInputToken token);

		Signal<Vector2, GameplayInputEngine.DragInputState> DragSignal { get; }
		Signal<Vector2> TapSignal { get; }
	}
}
