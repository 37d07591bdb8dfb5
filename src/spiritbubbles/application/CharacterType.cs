/*
 * Two character kinds; Pelican, at 0, is the default value.
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.application
{
    public enum CharacterType
    {
        Pelican,
        Crocodile
    }
}
