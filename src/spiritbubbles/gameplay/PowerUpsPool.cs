/*
 * A pool of power-up views. The engine keeps a separate one for each type.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {
    public class PowerUpsPool : NotifyingBehaviourPool<PowerUpBehaviour> { }
}
