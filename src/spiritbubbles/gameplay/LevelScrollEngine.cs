/*
 * Scrolls the level by moving this transform upward. The distance it may travel is the gap between
 * the screen top and the level height at Setup. Move ramps the speed up and StopWithDeceleration
 * lets it decay, and each applies the speed for dt while using up the remaining distance. Setup
 * must run first: it caches the transform, computes the distance and switches on only the sensors
 * used by the objective. Sensor stay events are passed on as signals. Speed changes from zero to
 * positive raise StartedScrollingSignal, changes back to zero raise StoppedScrollingSignal, and
 * using up the distance raises ReachedLevelTopSignal.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class LevelScrollEngine : foundation.BaseEngine, ILevelScrollEngine
	{
		public Signal StartedScrollingSignal { get; private set; }
		public Signal StoppedScrollingSignal { get; private set; }
		public Signal<GridNodeData> GridNodeStaysInTriggerSignal { get; private set; }
		public Signal ReachedLevelTopSignal { get; private set; }
		public Signal ObjectiveBalloonStaysInTriggerSignal { get; private set; }
		public Signal DelimiterStaysInTriggerSignal { get; private set; }
		public Signal MineCartStaysInTriggerSignal { get; private set; }
		public Signal GameplayStoryElementStaysInTriggerSignal { get; private set; }

		#region Const
		/// <summary>
		/// Top speed in distance per second; it is multiplied by dt.
		/// </summary>
		private const float SCROLLING_SPEED = 5.5f;
		/// <summary>
		/// Example: from rest the speed starts at 0.12, and 0.12 × 99.9 = 11.988 is clamped to 5.5,
		/// so the first Move already reaches full speed.
		/// </summary>
		private const float SCROLLING_ACCELERATION_COEFF = 99.9f;
		/// <summary>
		/// Example: from 5.5, multiplying by 0.85 each call falls below 0.12 on the 24th call, and
		/// the scroll then stops.
		/// </summary>
		private const float SCROLLING_DECELERATION_COEFF = 0.85f;
		/// <summary>
		/// Used both as the starting speed from rest and as the cutoff below which deceleration
		/// stops.
		/// </summary>
		private const float SCROLLING_STOP_SPEED_THRESHOLD = 0.12f;
		#endregion

		#region Serialized

		public ColliderStayEventsReporter bubblesSensor;
		public ColliderStayEventsReporter objectiveBalloonSensor;
		public ColliderStayEventsReporter delimitersSensor;
		public ColliderStayEventsReporter mineCartSensor;

		public Transform screenTop;
		public Transform cullingTop;

		#endregion

		public LevelScrollEngine()
		{
			StartedScrollingSignal = new Signal();
			StoppedScrollingSignal = new Signal();
			GridNodeStaysInTriggerSignal = new Signal<GridNodeData>();
			ObjectiveBalloonStaysInTriggerSignal = new Signal();
			ReachedLevelTopSignal = new Signal();
			DelimiterStaysInTriggerSignal = new Signal();
			MineCartStaysInTriggerSignal = new Signal();
			GameplayStoryElementStaysInTriggerSignal = new Signal();
		}

		/// <summary>
		/// Movement needs _transform, which is set only here, so Move must not be called before
		/// Setup.
		/// </summary>
		public void Setup(float levelHeight, ObjectiveType objectiveType)
		{
			_transform = transform;
			CalculateDistanceToMove(levelHeight);
			DisableUnnecessarySensors(objectiveType);
		}

		public void Move(float dt)
		{
			Accelerate();
			ApplyMovementSpeed(dt);
		}

		public void StopWithDeceleration(float dt)
		{
			Decelerate();
			ApplyMovementSpeed(dt);
		}

		public void Stop()
		{
			StopMovement();
		}

		public bool IsMoving()
		{
			return _movementSpeed > 0f;
		}

		public float DistanceAllowedToMove
		{
			get { return _distanceAllowedToMove; }
		}

		public float GetCurrentScreenTopY()
		{
			return screenTop.transform.position.y;
		}

		public float GetCurrentCullingTopY()
		{
			return cullingTop.transform.position.y;
		}

		/// <summary>
		/// Example: initial distance 20 with 5 left gives 1 − 0.25 = 0.75, which returns 75. A zero
		/// initial distance returns 0 and avoids dividing by it.
		/// </summary>
		public int GetLevelCompletionPercent()
		{
			if (_initialDistanceAllowedToMove <= 0f)
			{
				return 0;
			}

			float normalized = 1f - _distanceAllowedToMove / _initialDistanceAllowedToMove;
			return Mathf.RoundToInt(normalized * 100f);
		}

		protected Transform _transform;
		protected float _movementSpeed;
		protected float _distanceAllowedToMove;
		private float _initialDistanceAllowedToMove;

		private void CalculateDistanceToMove(float levelHeight)
		{
			// Example: level height 30 with the screen top at y 12 gives 18. If the screen top is
			// already above the level height, the result is clamped to 0, and the first Move
			// reaches the top at once.
			_distanceAllowedToMove = levelHeight - screenTop.transform.position.y;
			_distanceAllowedToMove = Mathf.Max(0f, _distanceAllowedToMove);
			_initialDistanceAllowedToMove = _distanceAllowedToMove;
		}

		private void DisableUnnecessarySensors(ObjectiveType objectiveType)
		{
			// For other objective types the sensors keep their current active state.
			switch (objectiveType)
			{
				case ObjectiveType.GoldenHinges:
				case ObjectiveType.Collectibles:
					bubblesSensor.gameObject.SetActive(true);
					objectiveBalloonSensor.gameObject.SetActive(false);
					delimitersSensor.gameObject.SetActive(false);
					mineCartSensor.gameObject.SetActive(false);
					break;
				case ObjectiveType.Balloon:
					bubblesSensor.gameObject.SetActive(false);
					objectiveBalloonSensor.gameObject.SetActive(true);
					delimitersSensor.gameObject.SetActive(false);
					mineCartSensor.gameObject.SetActive(false);
					break;
				case ObjectiveType.Fire:
					bubblesSensor.gameObject.SetActive(true);
					objectiveBalloonSensor.gameObject.SetActive(false);
					delimitersSensor.gameObject.SetActive(true);
					mineCartSensor.gameObject.SetActive(false);
					break;
				case ObjectiveType.MineCart:
					bubblesSensor.gameObject.SetActive(false);
					objectiveBalloonSensor.gameObject.SetActive(false);
					delimitersSensor.gameObject.SetActive(false);
					mineCartSensor.gameObject.SetActive(true);
					break;
			}
		}

		#region Sensing pipes

		/// <summary>
		/// Listeners are added on enable and removed on disable, so re-enabling does not stack
		/// duplicates. All four sensors are subscribed even when inactive.
		/// </summary>
		private void OnEnable()
		{
			bubblesSensor.triggerStaySignal.AddListener(HandleGridNodesTriggerStay);
			objectiveBalloonSensor.triggerStaySignal.AddListener(HandleObjectiveBalloonTriggerStay);
			delimitersSensor.triggerStaySignal.AddListener(HandleDelimitersTriggerStay);
			mineCartSensor.triggerStaySignal.AddListener(HandleMineCartTriggerStay);
		}

		private void OnDisable()
		{
			bubblesSensor.triggerStaySignal.RemoveListener(HandleGridNodesTriggerStay);
			objectiveBalloonSensor.triggerStaySignal.RemoveListener(HandleObjectiveBalloonTriggerStay);
			delimitersSensor.triggerStaySignal.RemoveListener(HandleDelimitersTriggerStay);
			mineCartSensor.triggerStaySignal.RemoveListener(HandleMineCartTriggerStay);
		}

		private void HandleGridNodesTriggerStay(Collider2D otherCollider)
		{
			if (TagsHelper.IsConnectableToGrid(otherCollider.tag))
			{
				// The collider must carry a GridNodeBehaviour; only its data may be null, and null
				// data is skipped.
				var gridNode = otherCollider.GetComponent<GridNodeBehaviour>().data;
				if (gridNode != null)
				{
					GridNodeStaysInTriggerSignal.Dispatch(gridNode);
				}
			}

			// Every sensor also relays story elements, whatever it was set up to watch.
			CheckForGameplayStoryElements(otherCollider);
		}

		private void HandleObjectiveBalloonTriggerStay(Collider2D otherCollider)
		{
			if (otherCollider.CompareTag(Tags.OBJECTIVE_BALLOON))
			{
				ObjectiveBalloonStaysInTriggerSignal.Dispatch();
			}

			CheckForGameplayStoryElements(otherCollider);
		}

		private void HandleDelimitersTriggerStay(Collider2D otherCollider)
		{
			if (otherCollider.CompareTag(Tags.DELIMITER))
			{
				DelimiterStaysInTriggerSignal.Dispatch();
			}

			CheckForGameplayStoryElements(otherCollider);
		}

		private void HandleMineCartTriggerStay(Collider2D otherCollider)
		{
			if (otherCollider.CompareTag(Tags.MINE_CART))
			{
				MineCartStaysInTriggerSignal.Dispatch();
			}

			CheckForGameplayStoryElements(otherCollider);
		}

		private void CheckForGameplayStoryElements(Collider2D otherCollider)
		{
			if (otherCollider.CompareTag(Tags.GAMEPLAY_STORY_ELEMENT))
			{
				GameplayStoryElementStaysInTriggerSignal.Dispatch();
			}
		}

		#endregion

		#region Movement Helpers

		private void Accelerate()
		{
			float movementSpeedBefore = _movementSpeed;

			// From rest the speed jumps to the stop threshold, because multiplying 0 by the
			// coefficient would never start it.
			if (_movementSpeed <= 0f)
			{
				_movementSpeed = SCROLLING_STOP_SPEED_THRESHOLD;
			}

			if (_movementSpeed < SCROLLING_SPEED)
			{
				_movementSpeed *= SCROLLING_ACCELERATION_COEFF;
				_movementSpeed = Mathf.Min(_movementSpeed, SCROLLING_SPEED);
			}
			else
			{
				_movementSpeed = SCROLLING_SPEED;
			}
			// StartedScrollingSignal is raised only when the speed leaves exactly 0.
			EvaluateStartStopped(movementSpeedBefore);
		}

		private void Decelerate()
		{
			_movementSpeed *= SCROLLING_DECELERATION_COEFF;

			// Dropping below the threshold forces the speed to 0, which raises
			// StoppedScrollingSignal.
			if (_movementSpeed < SCROLLING_STOP_SPEED_THRESHOLD)
			{
				StopMovement();
			}
		}

		private void StopMovement()
		{
			float movementSpeedBefore = _movementSpeed;

			_movementSpeed = 0f;

			EvaluateStartStopped(movementSpeedBefore);
		}

		private void ApplyMovementSpeed(float dt)
		{
			if (_movementSpeed > 0f)
			{
				float movement = _movementSpeed * dt;
				// Example: speed 5.5 and dt 0.02 give 0.11. With only 0.05 left, the step is
				// clamped to 0.05, the distance reaches 0 and the top is reported.
				movement = Mathf.Clamp(movement, 0f, _distanceAllowedToMove);
				// Translate defaults to local space, so the move follows this object's own up
				// axis.
				_transform.Translate(movement * Vector3.up);
				_distanceAllowedToMove -= movement;

				ResolveReachingLevelTop();
			}
		}

		private void ResolveReachingLevelTop()
		{
			float movementSpeedBefore = _movementSpeed;

			if (_distanceAllowedToMove <= 0f)
			{
				_movementSpeed = 0f;
				ReachedLevelTopSignal.Dispatch();
			}

			EvaluateStartStopped(movementSpeedBefore);
		}

		private void EvaluateStartStopped(float movementSpeedBefore)
		{
			// Exact comparisons with 0 hold because every stop path assigns the literal 0f.
			if (movementSpeedBefore == 0f && _movementSpeed > 0f)
			{
				StartedScrollingSignal.Dispatch();
			}
			else if (movementSpeedBefore > 0f && _movementSpeed == 0f)
			{
				StoppedScrollingSignal.Dispatch();
			}
		}

		#endregion
	}
}
