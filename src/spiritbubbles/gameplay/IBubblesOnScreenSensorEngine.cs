/*
 * Signals a BubbleData when it enters the screen.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IBubblesOnScreenSensorEngine : IBaseEngine
    {
        Signal<BubbleData> BubbleEnteredScreenSignal { get; }
    }
}
