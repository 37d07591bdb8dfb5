/*
 * Base for pooled power-up views. Spawn parents the power-up to a bubble and tweens it to the
 * bubble's centre and the spawn angle. Activate reparents it to the engine and hands over to the
 * subclass launch, and Expire hands over to the subclass explosion. OnSpawned forwards the
 * pool-reuse notification, so each subclass can reset its state.
 */
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {
    public abstract class PowerUpBehaviour : DataBehaviour<PowerUpData>, INotifiablePooledBehaviour {
        const float SPAWN_DURATION = 0.3f;

        [HideInInspector]
        public PowerUpsEngine powerUpsEngine;

        Tween _spawnTween;

        protected abstract void OnSpawnedFromPool();
        protected abstract void OnSpawn();
        protected abstract void OnActivate(Vector2 forceDirection);
        protected abstract void OnExpire();

        public void Spawn(BubbleBehaviour bubbleBehaviour, PowerUpSpawningDirection direction) {
            transform.SetParent(bubbleBehaviour.transform);

            _spawnTween =
                DOTween.Sequence()
                       .Insert(0, transform.DOLocalMove(Vector3.zero, SPAWN_DURATION))
                       .Insert(0, transform.DORotate(new Vector3(0f, 0f, direction.ToAngle()), SPAWN_DURATION));

            OnSpawn();
        }

        public void Activate(Vector2 forceDirection) {
            //make sure the power-up is not at some point disturbed while emerging from the ball
            if(_spawnTween.IsActive()) {
                // Completing the spawn tween snaps the power-up to its final local position and
                // angle before it is detached, so the launch starts from the bubble centre.
                _spawnTween.Kill(true);
            }

            transform.SetParent(powerUpsEngine.transform, true);
            OnActivate(forceDirection);
        }

        public void Expire() {
            OnExpire();
        }

        public void OnSpawned() {
            OnSpawnedFromPool();
        }
    }
}
