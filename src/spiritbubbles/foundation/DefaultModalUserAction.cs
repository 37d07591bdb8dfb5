/*
 * Basic modal responses: Ok (0) or Cancel (1).
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.foundation
{
    public enum DefaultModalUserAction
    {
        Ok,
        Cancel
    }
}
