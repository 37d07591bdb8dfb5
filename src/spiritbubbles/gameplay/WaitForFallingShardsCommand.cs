/*
 * Waits until no shards are active, giving up after 10 seconds of accumulated frame time.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class WaitForFallingShardsCommand : AsyncCommand
    {
        private const float MAX_WAIT_TIME = 10.0f;

        [Inject]
        public ShardsModel _shardsModel { private get; set; }

        protected override IEnumerator Run()
        {
            float waitTime = 0;
            while(_shardsModel.activeShardsCount > 0 && waitTime < MAX_WAIT_TIME)
            {
                // Time.deltaTime is scaled, so at time scale zero the 10-second cap does not
                // advance.
                waitTime += Time.deltaTime;
                yield return null;
            }
        }
    }
}
