/*
 * Pushes a pause reason onto the shared pause model, then reapplies the engine and tween state
 * that results from it.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class AddPauseStateCommand : UpdatePauseStateCommand
	{
		public void Execute(PauseReason reason)
		{
			_pauseModel.PushPauseReason(reason);
			ApplyCurrentState();
		}
	}
}
