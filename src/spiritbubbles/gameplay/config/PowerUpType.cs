/*
 * Power-up kinds; None is 0, which is what an unset field of this type holds.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
	public enum PowerUpType {
		None = 0,
		Firecracker = 1,
		Bomb = 2,
		JumpingBomb = 3
	}
}
