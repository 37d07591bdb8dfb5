/*
 * Plain mutable state for the companion's charge-up and power-up spawning, shared as one instance
 * through the gameplay context's singleton binding.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay {

    public class CompanionModel {
        public bool isEnabled = false;
        public PowerUpType powerUpType;
        public float fillUpSpeed = 0;
        public float collected = 0;
        public float neededForSpawn;
        public int unspawnedPowerUpsCount = 0;
        public bool isChargeUpDisabledByFireworks = false;
    }
}
