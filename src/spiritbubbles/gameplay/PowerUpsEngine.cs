/*
 * Spawns, activates, expires and removes power-up views for power-up data, taking each view from
 * the pool that matches its type. It raises signals when a power-up explodes or enters a lifting
 * balloon. Behaviours call back into it on explosion, and it turns the power-up's position into a
 * circular blast area of 3.5 bubble collision radii.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay {

    public class PowerUpsEngine : BaseEngine, IPowerUpsEngine {
        const float DEFAULT_EXPLOSION_RADIUS_IN_BUBBLE_RADIUSES = 3.5f;

        /// <summary>
        /// Used only to read a bubble collision radius that scales the blast area.
        /// </summary>
        public BubbleBehaviour bubblePrefabForGettingRadius;

        [Header("Prefab pools")]
        public PowerUpsPool bombPool;

        public PowerUpsPool fireCrackerPool;
        public PowerUpsPool jumpingBombPool;

        public PowerUpsEngine() {
            PowerUpExplodesSignal = new Signal<PowerUpData, CircularAreaVO>();
            PowerUpEnteredLiftingBalloonSignal = new Signal<LiftingBalloonData>();
        }

        PowerUpsPool PoolForType(PowerUpType type) {
            switch(type) {
            case PowerUpType.Bomb:
                return bombPool;
            case PowerUpType.Firecracker:
                return fireCrackerPool;
            case PowerUpType.JumpingBomb:
                return jumpingBombPool;
            default:
                // Any other type throws, so spawning or removing an unsupported power-up fails
                // here.
                throw new UnityException("Unsupported power-up type " + type);
            }
        }

        //IPowerUpsEngine implementation

        public void SpawnPowerUp(PowerUpData powerUp, PowerUpSpawningLocationVO location) {
            var behaviour = PoolForType(powerUp.type).Spawn();

            AttachBehaviourToData<PowerUpBehaviour, PowerUpData>(powerUp, behaviour);
            behaviour.powerUpsEngine = this;
            var bubbleBehaviour = GetBehaviourFromData<BubbleBehaviour>(location.bubble);
            // World position is kept on reparenting, then replaced by the launch position. Spawn
            // then reparents to the bubble and tweens toward its centre.
            behaviour.transform.SetParent(transform, true);
            behaviour.transform.position = location.launchPosition;
            behaviour.Spawn(bubbleBehaviour, location.direction);
            AttachBehaviourToData<PowerUpBehaviour, PowerUpData>(powerUp, behaviour);
        }

        public void ActivatePowerUp(PowerUpData powerUp, Vector2 forceDirection) {
            GetBehaviourFromData<PowerUpBehaviour>(powerUp).Activate(forceDirection);
        }

        public void ExpirePowerUp(PowerUpData powerUp) {
            GetBehaviourFromData<PowerUpBehaviour>(powerUp).Expire();
        }

        public Signal<PowerUpData, CircularAreaVO> PowerUpExplodesSignal { get; private set; }

        public Signal<LiftingBalloonData> PowerUpEnteredLiftingBalloonSignal { get; private set; }

        public void RemovePowerUp(PowerUpData powerUp) {
            var behaviour = DetachDataBehaviour<PowerUpData, PowerUpBehaviour>(powerUp);
            PoolForType(powerUp.type).Despawn(behaviour);
        }

        public void HandlePowerUpExplosion(PowerUpData powerUp) {
            var powerUpBehaviour = GetBehaviourFromData<PowerUpBehaviour>(powerUp);

            // With a bubble collision radius of 0.5, for example, the blast radius is 0.5 × 3.5 =
            // 1.75 world units around the power-up.
            var explosionArea = new CircularAreaVO {
                center = powerUpBehaviour.transform.position,
                radius = bubblePrefabForGettingRadius.GetCollisionRadius() * DEFAULT_EXPLOSION_RADIUS_IN_BUBBLE_RADIUSES
            };

            // The power-ups controller listens here and runs the explode command with this area.
            PowerUpExplodesSignal.Dispatch(powerUp, explosionArea);
        }

        public void HandlePowerupEnteredLiftingBalloon(LiftingBalloonData liftingBalloonData) {
            PowerUpEnteredLiftingBalloonSignal.Dispatch(liftingBalloonData);
        }
    }
}
