using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {
    /// <summary>
    /// Jumping bomb power-up: leaps out of its bubble, bounces off bouncers while slow, and
    /// explodes on an explosion trigger or the cauldron.
    /// </summary>
    public class JumpingBombBehaviour : PowerUpBehaviour {
        private const float INITIAL_FORCE_POWER = 50f;
        private const float BOUNCER_JUMP_FORCE_POWER = 25f;
        private const float MAX_VELOCITY_FOR_JUMP = 10f;
        private const float INVULNERABLE_TIME = 0.35f;

        public Rigidbody2D rigidbodyHere;
        public Collider2D colliderHere;
        public ParticleSystem leftTrailParticleSystem;
        public ParticleSystem rightTrailParticleSystem;
        public ParticleSystem explosionParticleSystem;
        public GameObject appearance;

        bool _waitForExplosion;

        protected override void OnSpawnedFromPool() {
            /*
				Do not set to trigger here.
				When popping a bubble with both walls at the same time these bombs can jump through 
				the cannon wall into the "air" space right next to bubble cannon due to the last collision check.
			
			 */
            rigidbodyHere.isKinematic = true;
            // The collider stays disabled until launch so the bomb cannot collide while still
            // emerging from its bubble.
            colliderHere.enabled = false;
            colliderHere.isTrigger = true;
        }

        protected override void OnSpawn() {
            appearance.SetActive(true);
            transform.localScale = Vector3.one;
        }

        protected override void OnActivate(Vector2 forceDirection) {
            // With no force given, the bomb jumps mostly upward with a small random sideways tilt
            // of up to 0.2.
            var direction = Vector2.up + Random.Range(-0.2f, 0.2f) * Vector2.right;

            if(forceDirection != Vector2.zero) {
                direction = forceDirection;
            }

            StartCoroutine(LaunchRoutine(direction));
        }

        protected override void OnExpire() {
            Explode();
        }

        IEnumerator LaunchRoutine(Vector2 direction) {
            //launch SFX
            AudioEngine.Instance.PlaySFX(Sounds.Gameplay.JUMPING_BOMB_START);

            _waitForExplosion = true;

            leftTrailParticleSystem.Play(true);
            rightTrailParticleSystem.Play(true);
            //enable collisions
            int layerBefore = gameObject.layer;
            // For the first 0.35 seconds the bomb sits on the invulnerable-projectiles layer so it
            // can leave the popped bubble before touching the grid; the old layer is restored
            // afterwards.
            gameObject.layer = LayerMask.NameToLayer(Layers.INVULNERABLE_PROJECTILES);
            colliderHere.enabled = true;
            /*
			   Don't forget when switching to trigger implemention that Rigidbody and CircleCollider have to 
			   be "CollisionDetectionMode.Continuous", otherwise there's no chance to make this thing work.
			
			 */
            colliderHere.isTrigger = false;
            rigidbodyHere.isKinematic = false;
            //add torque to pop out of bubble
            rigidbodyHere.AddTorque(20f, ForceMode2D.Impulse);

            //play ball animation
            DOTween.Sequence()
                   .SetId("Gameplay")
                   .Append(transform.DOScale(Vector3.one * 3f, 0.175f))
                   .Append(transform.DOScale(Vector3.one, 0.175f));

            Jump(INITIAL_FORCE_POWER * direction.normalized);

            yield return new WaitForSeconds(INVULNERABLE_TIME);

            //restore collisions
            gameObject.layer = layerBefore;

            //wait for bouncing to stop
            while(_waitForExplosion) {
                // Explode, called from a collision or expiry, clears this flag.
                yield return null;
            }

            // Despawn only after the explosion particles finish so the effect is not cut off.
            while(explosionParticleSystem.IsAlive(true)) {
                yield return null;
            }

            CleanUp();
        }

        void Jump(Vector2 forceVector) {
            rigidbodyHere.AddForce(forceVector, ForceMode2D.Impulse);
        }

        void Explode() {
            _waitForExplosion = false;
            appearance.SetActive(false);
            // Disabling the collider also stops further collision callbacks, so Explode does not
            // run twice from contacts.
            colliderHere.enabled = false;
            /*
               For now just completly switching collisions off. 
               Because if the balloon is just in synch the collider just pushes the jumping bomb 
               in the last collision arround causing it to endlessley push back and forth.
             */
            colliderHere.isTrigger = true;
            rigidbodyHere.isKinematic = true;

            explosionParticleSystem.Play(true);
            leftTrailParticleSystem.Stop(true);
            rightTrailParticleSystem.Stop(true);
            powerUpsEngine.HandlePowerUpExplosion(data);

            //explode SFX
            AudioEngine.Instance.PlaySFX(Sounds.Gameplay.JUMPING_BOMB_EXPLOSION);
        }

        void CleanUp() {
            powerUpsEngine.RemovePowerUp(data);
        }

        void OnCollisionEnter2D(Collision2D collision) {
            var otherObject = collision.gameObject;

            if(TagsHelper.IsPowerUpExplosionTrigger(otherObject.tag) || otherObject.CompareTag(Tags.CAULDRON)) {
                Explode();
            }
            else if(otherObject.CompareTag(Tags.BOUNCER)) {
                var velocity = rigidbodyHere.velocity;

                // Extra jumps are only added when the bomb is slower than 10 units per second,
                // compared squared (100) to avoid a square root; this keeps bounces from piling up
                // speed.
                if(velocity.sqrMagnitude < MAX_VELOCITY_FOR_JUMP * MAX_VELOCITY_FOR_JUMP) {
                    Jump(BOUNCER_JUMP_FORCE_POWER * collision.relativeVelocity.normalized);
                }
            }
        }

        //required because the Collider2D was set to trigger to not collide with invulnerable projectiles
        public void OnTriggerEnter2D(Collider2D collision) {
            var otherObject = collision.gameObject;

            // Only a bomb still waiting to explode may destroy a balloon.
            if(_waitForExplosion && collision.gameObject.CompareTag(Tags.LIFTING_BALLOON)) {
                var balloonCollider = otherObject.GetComponent<LiftingBalloonColliderBehaviour>();
                powerUpsEngine.HandlePowerupEnteredLiftingBalloon(balloonCollider.liftingBalloon.data);
            }
        }
    }
}
