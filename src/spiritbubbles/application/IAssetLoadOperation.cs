/*
 * Await returns a Coroutine to yield on; GetResult reads the loaded T.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public interface IAssetLoadOperation<T>
    {
        Coroutine Await();
        T GetResult();
    }
}
