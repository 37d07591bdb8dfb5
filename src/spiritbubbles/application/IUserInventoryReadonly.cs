/*
 * Read-only inventory: coins, lives, per-type boost counts and the next increment time.
 */
using System;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    public interface IUserInventoryReadonly
    {
        int GetCoins();
        int GetLives();

        int GetBoostAmount(BoostType boostType);

        DateTime GetNextIncrementTime();
    }
}
