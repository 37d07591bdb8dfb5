/*
 * Turns pointer presses on this object into tap or drag signals. OnPointerDown records where the
 * press began and starts a coroutine that polls the mouse or first touch every frame. A press
 * becomes a drag once it moves past the EventSystem drag threshold or lasts longer than
 * TAP_TIME_THRESHOLD of unscaled time. Releasing it dispatches TapSignal or a drag Ended. Tokens
 * from LockInput reject new presses and cancel one in progress, and each token must be handed back
 * to UnlockInput.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Carries no data; only its reference identity matters, because UnlockInput removes the exact
	/// instance LockInput returned.
	/// </summary>
	public class BlockGameplayInputToken
	{}

	public class GameplayInputEngine : BaseEngine, IPointerDownHandler, IGameplayInputEngine
	{
		#region Const

		/// <summary>
		/// Seconds of unscaled time, so a paused or slowed timeScale does not turn a tap into a
		/// drag.
		/// </summary>
		const float TAP_TIME_THRESHOLD = 0.2f;

		#endregion

		public enum DragInputState
		{
			Started,
			InProgress,
			Ended,
			Cancelled,
		}

		public Signal<Vector2, DragInputState> DragSignal { get; private set; }
		public Signal<Vector2> TapSignal { get; private set; }

		public GameplayInputEngine()
		{
			DragSignal = new Signal<Vector2, DragInputState>();
			TapSignal = new Signal<Vector2>();
		}

		/// <summary>
		/// Locks stack: input stays blocked until every token handed out here has been passed back
		/// to UnlockInput.
		/// </summary>
		public BlockGameplayInputToken LockInput()
		{
			BlockGameplayInputToken blockToken = new BlockGameplayInputToken();
			_blockTokens.Add(blockToken);

			return blockToken;
		}

		/// <summary>
		/// An unknown or already removed token is ignored, so unlocking twice does no harm.
		/// </summary>
		public void UnlockInput(BlockGameplayInputToken token)
		{
			_blockTokens.Remove(token);
		}

		#region IPointerDownHandler

		public void OnPointerDown(PointerEventData eventData)
		{
			if (!_isDragging && !IsInputBlocked)
			{
				_initialInputPosition = eventData.position;
				StartDraggingCoroutine();
			}
		}

		#endregion

		#region Input Management

		private bool IsInputBlocked
		{
			get { return _blockTokens.Count > 0; }
		}

		void StartDraggingCoroutine()
		{
			_unscaledDeltaTimeSinceTouchStart = 0f;
			StartCoroutine(DraggingCoroutine());
		}

		System.Collections.IEnumerator DraggingCoroutine()
		{
			// Read once per press; comparing squared lengths avoids a square root each frame.
			int pixelDragThreshold = EventSystem.current.pixelDragThreshold;
			int pixelDragThresholdSquared = pixelDragThreshold * pixelDragThreshold;
			Vector2 lastActiveTouchPosition = new Vector2();
			bool hadActiveTouch = false;

			while (HasActiveTouch())
			{
				// Clearing hadActiveTouch means neither a tap nor Ended follows the Cancelled
				// signal. Cancelled is sent even if Started never was.
				if (IsInputBlocked)
				{
					hadActiveTouch = false;
					DragSignal.Dispatch(lastActiveTouchPosition, DragInputState.Cancelled);
					break;
				}

				hadActiveTouch = true;
				lastActiveTouchPosition = GetActiveTouchPosition();
				float deltaSquared = (lastActiveTouchPosition - _initialInputPosition).sqrMagnitude;

				if (!_isDragging)
				{
					// Example: a threshold of 10 gives 100. A move of (6,8) has length squared
					// 100, which is not greater, so no drag yet. A move of (7,8) gives 113 and
					// starts one.
					if (deltaSquared > pixelDragThresholdSquared || _unscaledDeltaTimeSinceTouchStart > TAP_TIME_THRESHOLD)
					{
						_isDragging = true;
						DragSignal.Dispatch(lastActiveTouchPosition, DragInputState.Started);
					}

					// Time is added after the check, so the check sees only the frames before this
					// one.
					_unscaledDeltaTimeSinceTouchStart += Time.unscaledDeltaTime;
				}

				// The frame that starts a drag also sends InProgress.
				if (_isDragging)
				{
					DragSignal.Dispatch(lastActiveTouchPosition, DragInputState.InProgress);
				}

				yield return null;
			}

			// If the button was already up when the coroutine first ran, nothing is dispatched.
			if (hadActiveTouch)
			{
				if (!_isDragging)
				{
					TapSignal.Dispatch(lastActiveTouchPosition);
				}
				else
				{
					DragSignal.Dispatch(lastActiveTouchPosition, DragInputState.Ended);
				}
			}

			_isDragging = false;
		}

		static bool HasActiveTouch()
		{
			return (Input.mousePresent && Input.GetMouseButton(0)) || (Input.touchCount > 0);
		}

		static Vector2 GetActiveTouchPosition()
		{
			// A touch takes priority over the mouse, and only the first touch is read.
			bool shouldUseMousePosition = Input.mousePresent && Input.touchCount == 0;

			if (shouldUseMousePosition)
			{
				return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}

			return Input.GetTouch(0).position;
		}

		#endregion

		readonly System.Collections.Generic.List<BlockGameplayInputToken> _blockTokens = new System.Collections.Generic.List<BlockGameplayInputToken>();
		float _unscaledDeltaTimeSinceTouchStart;
		bool _isDragging;
		Vector2 _initialInputPosition;
	}
}
