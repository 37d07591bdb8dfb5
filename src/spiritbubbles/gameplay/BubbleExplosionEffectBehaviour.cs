/*
 * Plays a pooled bubble explosion. ShowDelayedExplosion tints the particles and the bubble, waits
 * for the delay, then starts ShowExplosion on this object. ShowExplosion plays a random particle
 * system, puffs the bubble up and then down to zero, waits for the particles to finish, and hands
 * the object back to its pool through the base class.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class BaseOverlayEffectBehaviour : MonoBehaviour
	{
		/// <summary>
		/// Set by OverlayEffectsPool.Spawn. CleanUp needs it, so instances must come from that
		/// method.
		/// </summary>
		[HideInInspector] public OverlayEffectsPool originatingPool;

		protected void CleanUp()
		{
			originatingPool.Despawn(this);
		}
	}

	public class BubbleExplosionEffectBehaviour : BaseOverlayEffectBehaviour
	{
		public BubbleAppearanceBehaviour bubbleAppearance;

		public ParticleSystem strongExplosionParticles;
		public ParticleSystem mediumExplosionParticles;
		public ParticleSystem weakExplosionParticles;

		public ParticleSystem[] colorCodedParticleSystems;
		private ParticleSystem[] _possibleParticleSystems;

		void Awake()
		{
			_possibleParticleSystems = new[] {strongExplosionParticles, mediumExplosionParticles, weakExplosionParticles};
		}

		public IEnumerator ShowDelayedExplosion(BubbleColor color, float delay)
		{
			var colorAsUnityColor = color.ToColor();

			foreach (var colorCodedParticleSystem in colorCodedParticleSystems)
			{
				colorCodedParticleSystem.startColor = colorAsUnityColor;
			}

			bubbleAppearance.Setup(color);

			float t = 0f;

			while (t < delay)
			{
				t += Time.deltaTime;
				yield return null;
			}

			// This is started on this object, not on the caller's coroutine, so a caller yielding
			// on ShowDelayedExplosion resumes here, after the delay, while the explosion keeps
			// playing.
			StartCoroutine(ShowExplosion(colorAsUnityColor));
		}

		IEnumerator ShowExplosion(Color colorAsUnityColor)
		{
			var particleSystem = ChooseParticleSystem();
			particleSystem.Play(true);

			float t = 0f;

			var initialScale = bubbleAppearance.transform.localScale;
			var inflatedScale = 1.5f;

			while (t < .1f)
			{
				t += Time.deltaTime;
				// Mathf.Lerp clamps t / .1f to 1, so overshooting on the last frame still ends at
				// exactly 1.5 times the start scale.
				bubbleAppearance.transform.localScale = initialScale * Mathf.Lerp(1f, inflatedScale, t / .1f);
				yield return null;
			}

			t = 0f;

			while (t < .1f)
			{
				t += Time.deltaTime;
				bubbleAppearance.transform.localScale = initialScale * Mathf.Lerp(inflatedScale, 0f, t / .1f);
				yield return null;
			}

			bubbleAppearance.transform.localScale = Vector3.zero;

			while (particleSystem.IsAlive(true))
			{
				yield return null;
			}

			particleSystem.Stop(true);

			CleanUp();
		}

		private ParticleSystem ChooseParticleSystem()
		{
			// The int overload excludes the max, so it returns 0, 1 or 2.
			return _possibleParticleSystems[Random.Range(0, 3)];
		}
	}
}
