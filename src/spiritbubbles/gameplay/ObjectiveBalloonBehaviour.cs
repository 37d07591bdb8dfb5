/*
 * Drives a balloon that rises by an upward force applied to its top rigidbody on each physics
 * step. The force eases toward elevatingForce while nothing blocks it, and toward equilibriumForce
 * while a grid bubble stays in its obstacle sensor. After a block, rising resumes only once
 * startElevatingDelay has passed. After KeepCurrentHeightAtAnyCost, falling below the recorded
 * height makes the force grow fast until the balloon is back above it. Each new whole unit of
 * height above the start is reported once, and side flames can be played for one second on
 * request.
 */
using System.Collections;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay {
	public class ObjectiveBalloonBehaviour : DataBehaviour<ObjectiveBalloonData>	{
		public ColliderEventsReporter obstaclesSensorReporter;
		public ColliderStayEventsReporter obstaclesSensorStayReporter;
		public Rigidbody2D topBalloonRigidBody;
		public Transform forceApplicationPoint;
		public float stopGravity = -0.2f;
		public float moveGravity = -1.0f;
		public float equilibriumForce = 150f;
		public float elevatingForce = 300f;
		public float forceChangeValue = 10f;
		public float breakingFreeForceChangeFactor = 10f;
		public float startElevatingDelay = 0.5f;
		/// <summary>
		/// Dispatched by PassedBubblesSensorBehaviour when a bubble enters the bottom sensor.
		/// </summary>
		public Signal<BubbleData, ObjectiveBalloonData> bubbleEntersBottomSensorSignal = new Signal<BubbleData, ObjectiveBalloonData>();
		public PassedBubblesSensorBehaviour passedBubblesSensor;
		public ParticleSystem topFlameParticleSystem;
		public Transform leftFlameAnchor;
		public Transform rightFlameAnchor;
		public Transform sideFlameParticlesPrefab;
		public Signal<ObjectiveBalloonBehaviour, int> balloonReachedNewHeightSignal = new Signal<ObjectiveBalloonBehaviour, int>();
		/// <summary>
		/// float.MinValue means no floor, so the breaking-free branch cannot run until
		/// KeepCurrentHeightAtAnyCost sets a height.
		/// </summary>
		private float _minimumHeight = float.MinValue;
		/// <summary>
		/// Seconds left before rising resumes; each stay trigger from a grid bubble resets it to
		/// the full delay.
		/// </summary>
		private float _waitForMove;
		private float _currentForce;
		private float _absoluteStartingHeight;
		private int _highestHeightAboveStartInt;
		private ParticleSystem _leftFlameParticleSystem;
		private ParticleSystem _rightFlameParticleSystem;
		private bool _areSideFlamesPlaying;
		
		public void PlaySideFlameEffect()
		{
			if (!_areSideFlamesPlaying)
			{
				StartCoroutine(PlaySideFlameForOneSecond());
			}
		}

		/// <summary>
		/// Records the current height as a floor; a later call replaces it with the height at that
		/// moment.
		/// </summary>
		public void KeepCurrentHeightAtAnyCost()
		{
			_minimumHeight = transform.position.y;
		}

		private void Awake()
		{
			// Both flame systems come from the same prefab and are parented to the anchors with a
			// zeroed local pose, so they follow the balloon.
			_leftFlameParticleSystem = Instantiate(sideFlameParticlesPrefab).GetComponent<ParticleSystem>();
			_rightFlameParticleSystem = Instantiate(sideFlameParticlesPrefab).GetComponent<ParticleSystem>();
			_leftFlameParticleSystem.transform.SetParent(leftFlameAnchor.transform);
			_leftFlameParticleSystem.transform.localPosition = Vector3.zero;
			_leftFlameParticleSystem.transform.localRotation = Quaternion.identity;
			_rightFlameParticleSystem.transform.SetParent(rightFlameAnchor.transform);
			_rightFlameParticleSystem.transform.localPosition = Vector3.zero;
			_rightFlameParticleSystem.transform.localRotation = Quaternion.identity;
			obstaclesSensorStayReporter.triggerStaySignal.AddListener(HandleSensorTriggerStay);
			// Starts at equilibrium, so the first steps build up lift gradually instead of
			// starting at full force.
			_currentForce = equilibriumForce;
		}

		private void Start()
		{
			// Taken in Start rather than Awake, so a position set right after instantiation counts
			// as the start height.
			_absoluteStartingHeight = transform.position.y;
			_highestHeightAboveStartInt = 0;
		}

		private void OnDestroy()
		{
			obstaclesSensorStayReporter.triggerStaySignal.RemoveListener(HandleSensorTriggerStay);
		}

		private void HandleSensorTriggerStay(Collider2D obj)
		{
			// Only bubbles on the grid layer hold the balloon, and a bubble resting in the sensor
			// keeps resetting the delay, which keeps the balloon decelerating.
			if (obj.CompareTag(Tags.BUBBLE) && obj.gameObject.layer == LayerMask.NameToLayer(Layers.GRID))
			{
				_waitForMove = startElevatingDelay;
			}
		}

		void FixedUpdate()
		{
			// The height is reported before this step's force is chosen and applied.
			ReportNewHeightIfNeeded();
			DetermineAcceleration();
			topBalloonRigidBody.AddForce(Vector2.up * _currentForce, ForceMode2D.Force);
		}

		private void ReportNewHeightIfNeeded()
		{
			// CeilToInt counts any part of a unit: 0.1 above start reports 1, and 1.2 reports 2.
			// Only increases dispatch, so sinking and rising again repeats no report.
			int heightAboveStartInt = Mathf.CeilToInt(transform.position.y - _absoluteStartingHeight);
			if (heightAboveStartInt > _highestHeightAboveStartInt)
			{
				_highestHeightAboveStartInt = heightAboveStartInt;
                balloonReachedNewHeightSignal.Dispatch(this, _highestHeightAboveStartInt);
			}
		}

		private void DetermineAcceleration()
		{
			if (transform.position.y < _minimumHeight)
			{
				// Below the floor the force grows by forceChangeValue times the factor each step,
				// 10 × 10 = 100 with the defaults, with no cap until the balloon is back above.
				_currentForce += forceChangeValue * breakingFreeForceChangeFactor;
			}
			else
			{
				// Once above the floor, any force built up while breaking free is cut back to
				// elevatingForce at once.
				if (_currentForce > elevatingForce)
				{
					_currentForce = elevatingForce;
				}
				// Within FixedUpdate, Time.deltaTime gives the fixed step length, so the delay is
				// counted in seconds of physics time.
				if (_waitForMove > 0f) _waitForMove -= Time.deltaTime;
				if (_waitForMove <= 0f)
				{
					Accelerate();
				}
				else
				{
					Decelerate();
				}
			}
		}

		private void Decelerate()
		{
			// With the defaults the force falls by 10 per step, from 300 to 150 in 15 steps; it
			// can end up to one step below equilibriumForce.
			if (_currentForce > equilibriumForce) _currentForce -= forceChangeValue;
			if (topFlameParticleSystem.isPlaying)
			{
				topFlameParticleSystem.Stop(true);
			}
		}

		private void Accelerate()
		{
			// Rises by 10 per step with the defaults and can end up to one step above
			// elevatingForce.
			if (_currentForce < elevatingForce) _currentForce += forceChangeValue;
			if (!topFlameParticleSystem.isPlaying) {
				// The sound and the flame start only when the flame is not already playing, so
				// they fire once per switch to rising.
				AudioEngine.Instance.PlaySFX(Sounds.Gameplay.BALLOON_ACCELERATES_CAST, false, 0, Random.Range(0.8f, 1f), Random.Range(0.6f, 1f));
				topFlameParticleSystem.Play(true);
			}
		}

		private IEnumerator PlaySideFlameForOneSecond()
		{
			// The flag blocks overlapping runs, so requests during the playing second are ignored.
			_areSideFlamesPlaying = true;

			_leftFlameParticleSystem.Play(true);
			_rightFlameParticleSystem.Play(true);
			AudioEngine.Instance.PlaySFX(Sounds.Gameplay.BALLOON_FLAMETHROWER, false, Random.Range(0, Sounds.Gameplay.BALLOON_FLAMETHROWER_VARIATIONS), 1f, 8f);
			yield return new WaitForSeconds(1f);
			_leftFlameParticleSystem.Stop(true);
			_rightFlameParticleSystem.Stop(true);

			_areSideFlamesPlaying = false;
		}
	}
}
