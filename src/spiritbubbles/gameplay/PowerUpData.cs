/*
 * Per-power-up state: its type, its state, and a countdown that the controller lowers each frame
 * until it reaches zero.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay {
    public class PowerUpData : BehaviourData<PowerUpBehaviour> {
        public PowerUpType type;
        public PowerUpState state;
        public float expirationTimer;
    }
}
