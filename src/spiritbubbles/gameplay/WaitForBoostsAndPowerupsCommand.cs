/*
 * Waits frame by frame until no power-ups remain active, and finishes at once if there are none.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class WaitForBoostsAndPowerupsCommand : AsyncCommand
	{
		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		protected override IEnumerator Run()
		{
			while (_gameplayStateModel.activePowerUps.Count > 0)
			{
				yield return null;
			}
		}
	}
}
