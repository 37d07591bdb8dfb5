/*
 * Maps a spawning direction to the z rotation used when a power-up emerges from a bubble, and
 * bundles the bubble, direction and launch position needed to spawn one.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {
    public static class PowerUpSpawningDirectionExtensions {
        public static float ToAngle(this PowerUpSpawningDirection direction) {
            switch(direction) {
            case PowerUpSpawningDirection.None:
                return 0f;
            case PowerUpSpawningDirection.TopLeft:
                return 60f;
            case PowerUpSpawningDirection.TopRight:
                return 120f;
            // Any direction not listed, like None, gives 0 degrees, while TopLeft gives 60 and
            // TopRight 120.
            default:
                return 0f;
            }
        }
    }

    public class PowerUpSpawningLocationVO {
        public BubbleData bubble;
        public PowerUpSpawningDirection direction;
        public Vector3 launchPosition;
    }
}
