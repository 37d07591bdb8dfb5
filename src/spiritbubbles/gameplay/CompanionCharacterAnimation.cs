/*
 * The first four members share names and values with CannonCharacterAnimation; Charge and Spawn
 * are extra.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum CompanionCharacterAnimation
    {
        Idle,
        Cheer,
        Winning,
        Losing,
        Charge,
        Spawn
    }
}
