/*
 * After construction, subscribes to the timer engine's per-second signal. Each tick runs a new
 * UpdateLivesCommand with the time the signal delivers, so lives refill while the game runs.
 * Deconstruction removes the same listener.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using System;

namespace alsanor.spiritbubbles.city
{
    public class LivesController : BaseCommandController
    {
        [Inject]
        public ITimerServiceEngine _timerServiceEngine { private get; set; }


        protected override void OnPostConstruct()
        {
            _timerServiceEngine.perSecondUpdateSignal.AddListener (HandlePerSecondUpdate);
        }

        protected override void OnDeconstruct()
        {
            _timerServiceEngine.perSecondUpdateSignal.RemoveListener (HandlePerSecondUpdate);
        }

        private void HandlePerSecondUpdate(DateTime now)
        {
            _commandFactory.Get<UpdateLivesCommand>().Execute(now);
        }
    }
}
