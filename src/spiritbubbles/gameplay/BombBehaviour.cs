/*
 * Animates and resolves a bomb power-up. Activation starts a coroutine that grows the appearance
 * to 2.5 times its scale over 0.2 with an InSine ease, then plays the explosion sound, hides the
 * appearance, plays the particles and asks the power-ups engine to apply the explosion. Once no
 * particle, child systems included, is alive, the scale tween is rewound and the power-up is
 * removed. OnEnable shows the appearance again after Explode hid it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class BombBehaviour : PowerUpBehaviour
	{
		private const float EXPLOSION_DELAY = 0.2f;
		private const float BOMB_SCALE = 2.5f;

		public ParticleSystem explosionParticleSystem;
		public GameObject appearance;
		Tween _scaleTween;
		
		private void OnEnable()
		{
			appearance.SetActive(true);
		}

		protected override void OnSpawn()
		{
		}

		protected override void OnActivate(Vector2 forceDirection)
		{
			StartCoroutine(ExplodeAfterDelay());
		}

		protected override void OnExpire()
		{
		}

		protected override void OnSpawnedFromPool()
		{
		}

		IEnumerator ExplodeAfterDelay()
		{
			var scaleTween = GetScaleTween();
			scaleTween.SetId("Gameplay").Restart(true);
			yield return scaleTween.WaitForCompletion();
			Explode();

			while (explosionParticleSystem.IsAlive(true))
			{
				yield return null;
			}

			CleanUp();
		}

		Tween GetScaleTween()
		{
			if(_scaleTween == null)
			{
				// Built once, paused and with auto-kill off, so each activation restarts the same
				// tween and CleanUp can rewind it; its target is taken from the local scale at
				// first creation.
				_scaleTween = appearance.transform.DOScale(appearance.transform.localScale * BOMB_SCALE, EXPLOSION_DELAY)
					.SetEase(Ease.InSine)
					.SetAutoKill(false)
					.Pause();
			}
			return _scaleTween;
		}

		private void Explode()
		{
			AudioEngine.Instance.PlaySFX(Sounds.Gameplay.DYNAMITE_EXPLOSION, false);
			appearance.SetActive(false);
			explosionParticleSystem.Play(true);
			powerUpsEngine.HandlePowerUpExplosion(data);
		}

		private void CleanUp()
		{
			GetScaleTween().SetId(null).Rewind(true);
			powerUpsEngine.RemovePowerUp(data);
		}
	}
}
