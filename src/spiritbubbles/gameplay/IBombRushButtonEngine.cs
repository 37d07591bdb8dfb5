/*
 * Shows or hides the bomb rush button, plays its activation animation as a Coroutine, and signals
 * activation requests.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IBombRushButtonEngine : IBaseEngine
    {
        void Show();
        void Hide();
        Coroutine PlayActivationAnimation();
        ButtonSignal RequestActivationSignal { get; }
    }
}
