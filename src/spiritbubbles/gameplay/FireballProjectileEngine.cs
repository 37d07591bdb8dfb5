/*
 * Flies the boost's single fireball and turns its physics contacts into gameplay signals.
 * LaunchFireball creates the fireball view on first use, clears the per-flight touch sets, places
 * and launches it, and starts FlightRoutine. The _isFlying flag is shared by all of these:
 * HandleHitObstacle clears it to end the flight early, and the touch handlers ignore contacts once
 * it is false. FlightRoutine waits until the flag drops or the time runs out, then plays the
 * explosion and hides the fireball.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Flies the fireball of the boost in a straight line. Each grid node and lifting balloon it
	/// passes through is reported once; it explodes where it hits the first solid obstacle, or
	/// where it is when its flight time runs out. The explosion is reported at its start, with its
	/// position, and at its end.
	/// </summary>
	public class FireballProjectileEngine : BaseEngine, IFireballProjectileEngine
	{
		public FireballBehaviour fireballPrefab;
		public float speed = 15f;
		public float maxFlightTime = 2.5f;
		public float explosionDuration = 0.5f;
		public float explosionScale = 3f;

		private readonly HashSet<GridNodeData> _touchedGridNodes = new HashSet<GridNodeData>();
		private readonly HashSet<LiftingBalloonData> _touchedLiftingBalloons = new HashSet<LiftingBalloonData>();
		private FireballBehaviour _fireball;
		private bool _isFlying;

		public FireballProjectileEngine()
		{
			FireballIsExploding = new Signal<Vector2>();
			FireballHasExploded = new Signal();
			FireballTouchedGridNode = new Signal<GridNodeData>();
			FireballTouchedLiftingBalloon = new Signal<LiftingBalloonData>();
		}

		public Signal<Vector2> FireballIsExploding { get; private set; }
		public Signal FireballHasExploded { get; private set; }
		public Signal<GridNodeData> FireballTouchedGridNode { get; private set; }
		public Signal<LiftingBalloonData> FireballTouchedLiftingBalloon { get; private set; }

		public void LaunchFireball(Vector2 startPosition, float angle)
		{
			if (_fireball == null)
			{
				// The view is built once and reused, so its listeners are added only here and
				// never pile up over later launches.
				_fireball = Instantiate(fireballPrefab, transform);
				_fireball.name = "Fireball";
				_fireball.touchedGridNodeSignal.AddListener(HandleTouchedGridNode);
				_fireball.touchedLiftingBalloonSignal.AddListener(HandleTouchedLiftingBalloon);
				_fireball.hitObstacleSignal.AddListener(HandleHitObstacle);
			}
			_touchedGridNodes.Clear();
			_touchedLiftingBalloons.Clear();

			_fireball.transform.position = new Vector3(startPosition.x, startPosition.y, _fireball.transform.position.z);
			// Undoes the scale left by the previous explosion tween.
			_fireball.transform.localScale = Vector3.one;
			_fireball.gameObject.SetActive(true);
			// The angle is in degrees and turns the up vector about z: 0 flies straight up, 90
			// flies left.
			_fireball.Launch((Quaternion.Euler(0f, 0f, angle) * Vector2.up) * speed);
			_isFlying = true;
			StartCoroutine(FlightRoutine());
		}

		private IEnumerator FlightRoutine()
		{
			float flightTime = 0f;
			// A hit clears _isFlying, which ends the loop on the next frame; otherwise time is
			// summed per frame, for example about 150 frames at 60 fps for 2.5 seconds.
			while (_isFlying && flightTime < maxFlightTime)
			{
				flightTime += Time.deltaTime;
				yield return null;
			}

			// On timeout this stops the touch handlers from reporting contacts during the
			// explosion.
			_isFlying = false;
			_fireball.Stop();
			FireballIsExploding.Dispatch(_fireball.transform.position);
			yield return _fireball.transform.DOScale(explosionScale, explosionDuration).SetEase(Ease.OutQuad).SetId(TweenCategory.GAMEPLAY).WaitForCompletion();
			_fireball.gameObject.SetActive(false);
			FireballHasExploded.Dispatch();
		}

		private void HandleTouchedGridNode(GridNodeData gridNode)
		{
			// HashSet.Add returns false for a node already touched this flight, so each is
			// dispatched once.
			if (_isFlying && _touchedGridNodes.Add(gridNode))
			{
				FireballTouchedGridNode.Dispatch(gridNode);
			}
		}

		private void HandleTouchedLiftingBalloon(LiftingBalloonData liftingBalloon)
		{
			if (_isFlying && _touchedLiftingBalloons.Add(liftingBalloon))
			{
				FireballTouchedLiftingBalloon.Dispatch(liftingBalloon);
			}
		}

		private void HandleHitObstacle()
		{
			// A hit after the flight ended, or a second hit, changes nothing.
			if (_isFlying)
			{
				_isFlying = false;
				_fireball.Stop();
			}
		}
	}
}
