/*
 * Engine exposing a DateTime signal named for once-per-second updates.
 */
using System;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public interface ITimerServiceEngine : IBaseEngine
    {
        Signal<DateTime> perSecondUpdateSignal { get; }
    }
}
