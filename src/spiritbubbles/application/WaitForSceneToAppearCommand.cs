/*
 * Waits with input blocked until a scene root of type T exists, then waits a further real-time
 * delay, and exposes the found root once the coroutine ends.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class WaitForSceneToAppearCommand<T> : BaseAsyncCommand where T : SceneRoot
    {
        [Inject]
        public IBlockInputEngine _blockInputEngine { private get; set; }

        public T LoadedSceneRoot { get; private set; }

        public Coroutine ExecuteAsync(float animationTime)
        {
            return StartCoroutine(Run(animationTime));
        }

        private IEnumerator Run(float animationTime)
        { 
            BlockInputToken blockToken = _blockInputEngine.LockInput(GetType().ToString());

            // Cleared first so that a reused command never reports a root from an earlier run. The
            // loop then polls once per frame until GetInstance returns an instance.
            LoadedSceneRoot = null;
            while (LoadedSceneRoot == null)
            {
                LoadedSceneRoot = SceneRoot.GetInstance<T>();
                yield return null;
            }

            // WaitForSecondsRealtime ignores Time.timeScale, so the delay runs even when the
            // game's time is scaled. Input stays locked until this delay ends.
            yield return new WaitForSecondsRealtime(animationTime);

            _blockInputEngine.UnlockInput (blockToken);
        }
    }
}
