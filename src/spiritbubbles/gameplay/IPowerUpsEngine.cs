/*
 * Contract for power-ups, which are spawned at a location, activated with a force direction and
 * expired. Its signals report an explosion with its circular area, and a power-up entering a
 * lifting balloon.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IPowerUpsEngine : IBaseEngine
	{
		void SpawnPowerUp(PowerUpData powerUp, PowerUpSpawningLocationVO location);
		void ActivatePowerUp(PowerUpData powerUp, Vector2 forceDirection);
		void ExpirePowerUp(PowerUpData powerUp);

		Signal<PowerUpData, CircularAreaVO> PowerUpExplodesSignal { get; }
		Signal<LiftingBalloonData> PowerUpEnteredLiftingBalloonSignal { get; }
	}
}
