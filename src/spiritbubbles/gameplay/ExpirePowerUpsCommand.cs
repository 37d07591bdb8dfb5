/*
 * Asks the power-ups engine to expire each power-up in the given list, in list order.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ExpirePowerUpsCommand : BaseCommand
	{
		[Inject]
		public IPowerUpsEngine _powerUpsEngine { private get; set; }

		public void Execute(List<PowerUpData> powerUps)
		{
			foreach (PowerUpData powerUp in powerUps)
			{
				_powerUpsEngine.ExpirePowerUp(powerUp);
			}
		}
	}
}
