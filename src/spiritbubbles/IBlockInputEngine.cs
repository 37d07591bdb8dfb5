/*
 * LockInput takes a cause and returns a BlockInputToken, and UnlockInput takes that same token
 * back.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles
{
    public interface IBlockInputEngine
    {
        BlockInputToken LockInput(string cause);
        void UnlockInput(BlockInputToken token);
    }
}
