/*
 * Drives a firecracker power-up. After activation a reusable DOTween sequence shakes and squashes
 * it, then turns it from a kinematic trigger into a dynamic body, pushes it along its facing
 * direction and ramps its speed up. A coroutine waits for that switch and holds the velocity at
 * the ramped speed until a grid hit sets the collided flag. It then explodes, waits for the
 * explosion particles to finish and hands the power-up back to the engine. The _isExplosive and
 * _isCollided flags link the tween callbacks, the physics callbacks and the coroutine.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {
    public class FirecrackerBehaviour : PowerUpBehaviour {
        /// <summary>
        /// Used as the impulse at the moment the firecracker turns dynamic and as the starting
        /// speed from which the tween ramps _speed up to 25.
        /// </summary>
        private const float INITIAL_FORCE_POWER = 5f;

        public Rigidbody2D rigidbody;
        public CircleCollider2D collider;
        public Transform appearance;
        public ParticleSystem launchParticleSystem;
        public ParticleSystem trailParticleSystem;
        public ParticleSystem explosionParticleSystem;

        bool _isCollided;
        bool _isExplosive;
        float _speed;
        Vector2 _launchDirection;

        Sequence _launchSequence;
        Tween _spawnTween;

        protected override void OnSpawnedFromPool() {
            _isCollided = false;
            // A reused instance starts as a kinematic trigger, so it neither pushes nor is pushed
            // before MakeExplosive turns physics on.
            collider.isTrigger = true;
            rigidbody.isKinematic = true;
            appearance.gameObject.SetActive(true);
            ResetParticleSystems();
        }

        protected override void OnSpawn() {
            //do nothing
        }

        protected override void OnActivate(Vector2 forceDirection) {
            // The passed force direction is ignored. The firecracker flies along its own right
            // axis, which the spawn rotation set.
            var direction = ((Vector2)transform.right).normalized;
            StartCoroutine(Launch(direction));
        }

        protected override void OnExpire() {
            Explode();
        }

        IEnumerator Launch(Vector2 direction) {
            //reset flags
            _isCollided = false;
            _isExplosive = false;
            _launchDirection = direction;

            GetLaunchSequence().SetId("Gameplay").Restart();

            //launch SFX
            AudioEngine.Instance.PlaySFX(Sounds.Gameplay.FIRECRACKER_START);

            //wait for bouncing to stop
            while(!_isExplosive) {
                yield return null;
            }

            //flight
            while(!_isCollided) {
                // Renormalising every frame keeps the speed at the tweened value whatever a bounce
                // does to the direction, and turning the transform keeps it facing its path. A
                // zero velocity stays zero.
                rigidbody.velocity = rigidbody.velocity.normalized * _speed;
                transform.right = rigidbody.velocity;
                yield return null;
            }

            //explode
            Explode();

            //wait for explosion to end
            while(explosionParticleSystem.IsAlive(true)) {
                yield return null;
            }

            CleanUp();
        }

        Sequence GetLaunchSequence() {
            _speed = INITIAL_FORCE_POWER; 

            // The sequence is built once with auto-kill off, so each launch can Restart it.
            // Shaking runs from 0 to 0.8s while scale X shrinks to 0.5 by 0.9s and returns to 1 by
            // 1.0s. At 1.0s MakeExplosive runs, then _speed tweens from 5 to 25 over one second.
            return _launchSequence ?? (_launchSequence =
                DOTween.Sequence()
                       .SetAutoKill(false)
                       .AppendCallback(PlayLaunchParticles)
                       .Append(appearance.DOShakeRotation(0.8f, 80f, 80, 90f))
                       .Insert(0, transform.DOScaleX(0.5f, 0.9f))
                       .Insert(0.9f, transform.DOScaleX(1f, 0.1f))
                       .AppendCallback(MakeExplosive)
                       .Append(DOTween.To(() => _speed, x => _speed = x, 25f, 1f).SetEase(Ease.InSine))
                       .Pause());
        }

        void PlayLaunchParticles() {
            launchParticleSystem.Play(true);
        }

        void MakeExplosive() {
            _isExplosive = true;
            collider.isTrigger = false;
            rigidbody.isKinematic = false;
            rigidbody.AddForce(INITIAL_FORCE_POWER * _launchDirection, ForceMode2D.Impulse);
            trailParticleSystem.Play(true);
            ResolveImmediateCollision();
        }

        void ResolveImmediateCollision() {
            //resolve immediate collision if it was after the explosion start
            //e.g. launch close to a wall
            var hittedObjects = Physics2D.OverlapCircleAll(collider.transform.position, collider.radius, LayerMask.GetMask(Layers.GRID));

            foreach(var hittedObject in hittedObjects) {
                CheckCollisionAgainstCollider(hittedObject.gameObject);
            }
        }

        void Explode() {
            // Clearing _isExplosive stops lifting-balloon handling, and freezing the body keeps it
            // at the impact point while the explosion plays.
            _isExplosive = false;
            collider.isTrigger = false;
            rigidbody.isKinematic = true;
            rigidbody.velocity = Vector2.zero;
            PlayExplosionParticles();
            trailParticleSystem.Stop(true);
            appearance.gameObject.SetActive(false);
            // The engine builds the blast area from this transform's position, so the position
            // must still be the impact point at this call.
            powerUpsEngine.HandlePowerUpExplosion(data);

            //explode SFX
            AudioEngine.Instance.PlaySFX(Sounds.Gameplay.FIRECRACKER_EXPLOSION);
        }

        void CleanUp() {
            powerUpsEngine.RemovePowerUp(data);
            // Rewinding puts the appearance rotation and scale back to their start values for the
            // next use. Clearing the id takes the sequence out of the Gameplay id group set at
            // launch.
            GetLaunchSequence().SetId(null).Rewind(true);
        }

        void ResetParticleSystems() {
            launchParticleSystem.Stop(true);
            trailParticleSystem.Stop(true);
            explosionParticleSystem.Stop(true);
        }

        void PlayExplosionParticles() {
            explosionParticleSystem.Play(true);
        }

        void OnCollisionEnter2D(Collision2D collision) {
            CheckCollisionAgainstCollider(collision.gameObject);
        }
        
        //required because the Collider2D was set to trigger to not collide with invulnerable projectiles
        public void OnTriggerEnter2D(Collider2D collision) {
            var otherObject = collision.gameObject;

            if(_isExplosive && collision.gameObject.CompareTag(Tags.LIFTING_BALLOON)) {
                var balloonCollider = otherObject.GetComponent<LiftingBalloonColliderBehaviour>();
                powerUpsEngine.HandlePowerupEnteredLiftingBalloon(balloonCollider.liftingBalloon.data);
            }
        }

        //ignoring power-ups, balloons, and bouncers
        void CheckCollisionAgainstCollider(GameObject otherObject) {
            // Only tags that TagsHelper counts as explosion triggers end the flight. The coroutine
            // sees the flag on its next frame.
            if(TagsHelper.IsPowerUpExplosionTrigger(otherObject.tag)) {
                _isCollided = true;
            }
        }
    }
}
