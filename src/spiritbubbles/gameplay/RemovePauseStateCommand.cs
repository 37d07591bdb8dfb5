/*
 * Removes one matching pause reason from the pause model, then reapplies engine and tween state;
 * throws if that reason is absent.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class RemovePauseStateCommand : UpdatePauseStateCommand
	{
		public void Execute(PauseReason reason)
		{
			_pauseModel.PopPauseReason(reason);
			ApplyCurrentState();
		}
	}
}
