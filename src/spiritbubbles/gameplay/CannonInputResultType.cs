/*
 * Kinds of cannon input result: None (0), aiming, shooting, pausing or stopping aim, and swapping
 * bubbles.
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.gameplay
{
    public enum CannonInputResultType
    {
        None,
        Aim,
        Shoot,
        AimAndShoot,
        PauseAiming,
        StopAiming,
        SwapBubbles
    }
}
