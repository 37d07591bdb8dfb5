/*
 * Cannon character animations played via ICannonEngine.PlayCharacterAnimation.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum CannonCharacterAnimation
    {
        Idle,
        Cheer,
        Winning,
        Losing
    }
}
