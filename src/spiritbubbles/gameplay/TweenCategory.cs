/*
 * Tween id that gameplay tweens are grouped under, so that pause handling can pause or resume them
 * together.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public class TweenCategory
	{
		public const string GAMEPLAY = "Gameplay";
	}
}
