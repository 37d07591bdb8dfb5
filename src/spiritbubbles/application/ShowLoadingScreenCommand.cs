/*
 * Starts showing the loading screen while input is locked for one frame, then unlocks.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShowLoadingScreenCommand : AsyncCommand
	{
		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		protected override IEnumerator Run()
		{
			BlockInputToken blockToken = _blockInputEngine.LockInput("ShowLoadingScreenCommand");

			LoadingRoot.Show();
			yield return null;

			_blockInputEngine.UnlockInput(blockToken);
		}
	}
}
