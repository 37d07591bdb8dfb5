using TMPro;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The cannon: shows the loaded (current) and queued (next) bubbles and the shots left, aims
	/// from the player's drags and taps, and asks for shots and swaps through its signals. Angles
	/// are in degrees from straight up, positive to the left.
	/// </summary>
	public class CannonEngine : BaseEngine, ICannonEngine
	{
		public struct ShootBubbleVO
		{
			public Vector3 startPosition;
			public float angle;

			public ShootBubbleVO(Vector3 startPosition, float angle)
			{
				this.startPosition = startPosition;
				this.angle = angle;
			}
		}

		private const float MAX_AIM_ANGLE = 80f;
		/// <summary>
		/// A point aimed at must be this far above the cannon.
		/// </summary>
		private const float MIN_AIM_HEIGHT = 0.5f;

		public GameplayCameraEngine gameplayCameraEngine;
		public BubbleAppearanceBehaviour loadedBubble;
		public BubbleAppearanceBehaviour queuedBubble;
		public BubblesSwapArea swapArea;
		public TextMeshPro shotsLeftLabel;

		private CannonBubbleData _currentBubble;
		private CannonBubbleData _nextBubble;
		/// <summary>
		/// Locked until the shooting state starts, so the level overview and the objective dialog
		/// fire no shots.
		/// </summary>
		private bool _isLocked = true;
		private bool _isHidden;
		private bool _isAiming;
		private float _aimAngle;

		public CannonEngine()
		{
			RequestShootBubble = new Signal<ShootBubbleVO>();
			RequestSwapBubbles = new Signal();
		}

		public Signal<ShootBubbleVO> RequestShootBubble { get; private set; }
		public Signal RequestSwapBubbles { get; private set; }

		public void Load(CannonBubbleData currentBubble, CannonBubbleData nextBubble)
		{
			_currentBubble = currentBubble;
			_nextBubble = nextBubble;
			UpdateBubbles();
		}

		public void RemoveCurrentBubble(CannonBubbleData bubble)
		{
			if (_currentBubble == bubble)
			{
				_currentBubble = null;
				UpdateBubbles();
			}
		}

		/// <summary>
		/// Takes the bubbles as they are after the swap.
		/// </summary>
		public void Swap(CannonBubbleData currentBubble, CannonBubbleData nextBubble)
		{
			Load(currentBubble, nextBubble);
		}

		public void ChangeBubbleColor(CannonBubbleData bubble)
		{
			UpdateBubbles();
		}

		/// <summary>
		/// A locked cannon neither aims nor shoots nor swaps.
		/// </summary>
		public void UpdateLock(bool isLocked)
		{
			_isLocked = isLocked;
			if (isLocked)
			{
				_isAiming = false;
			}
		}

		/// <summary>
		/// Positions are screen pixels. A drag aims while it stays above the cannon and shoots
		/// where it ends.
		/// </summary>
		public void HandleDragInput(Vector2 position, GameplayInputEngine.DragInputState state)
		{
			switch (state)
			{
				case GameplayInputEngine.DragInputState.Started:
				case GameplayInputEngine.DragInputState.InProgress:
					Apply(Aim(position) ? CannonInputResultType.Aim : CannonInputResultType.PauseAiming);
					break;
				case GameplayInputEngine.DragInputState.Ended:
					Apply(_isAiming && Aim(position) ? CannonInputResultType.Shoot : CannonInputResultType.StopAiming);
					break;
				case GameplayInputEngine.DragInputState.Cancelled:
					Apply(CannonInputResultType.StopAiming);
					break;
			}
		}

		/// <summary>
		/// A tap on the bubbles swaps them; a tap above the cannon shoots there.
		/// </summary>
		public void HandleTapInput(Vector2 position)
		{
			if (swapArea.Contains(ToWorld(position)))
			{
				Apply(CannonInputResultType.SwapBubbles);
			}
			else if (Aim(position))
			{
				Apply(CannonInputResultType.AimAndShoot);
			}
		}

		public void HandleUpdate(float dt)
		{
		}

		/// <summary>
		/// Fireworks go off whatever the lock, one shot each.
		/// </summary>
		public void ShootFireworkBubble(float angle)
		{
			RequestShootBubble.Dispatch(new ShootBubbleVO(loadedBubble.transform.position, angle));
		}

		public void SetShotsLeftDisplay(int amount)
		{
			shotsLeftLabel.text = amount.ToString();
		}

		/// <summary>
		/// The cannon's character has no animations.
		/// </summary>
		public void PlayCharacterAnimation(CannonCharacterAnimation animation)
		{
		}

		public void Hide()
		{
			_isHidden = true;
			_isAiming = false;
			UpdateBubbles();
			shotsLeftLabel.gameObject.SetActive(false);
		}

		public void Show()
		{
			_isHidden = false;
			UpdateBubbles();
			shotsLeftLabel.gameObject.SetActive(true);
		}

		public BubblesSwapArea.Data GetSwapAreaData()
		{
			return swapArea.GetData();
		}

		private void Apply(CannonInputResultType result)
		{
			if (_isHidden || _isLocked)
			{
				_isAiming = false;
				return;
			}
			switch (result)
			{
				case CannonInputResultType.Aim:
					_isAiming = true;
					break;
				case CannonInputResultType.PauseAiming:
				case CannonInputResultType.StopAiming:
					_isAiming = false;
					break;
				case CannonInputResultType.Shoot:
				case CannonInputResultType.AimAndShoot:
					_isAiming = false;
					if (_currentBubble != null)
					{
						RequestShootBubble.Dispatch(new ShootBubbleVO(loadedBubble.transform.position, _aimAngle));
					}
					break;
				case CannonInputResultType.SwapBubbles:
					if (_currentBubble != null && _nextBubble != null)
					{
						RequestSwapBubbles.Dispatch();
					}
					break;
			}
		}

		/// <summary>
		/// Turns the aim to the screen position; false when it is not above the cannon.
		/// </summary>
		private bool Aim(Vector2 screenPosition)
		{
			Vector2 offset = ToWorld(screenPosition) - (Vector2)loadedBubble.transform.position;
			if (offset.y < MIN_AIM_HEIGHT)
			{
				return false;
			}
			float angle = Mathf.Atan2(-offset.x, offset.y) * Mathf.Rad2Deg;
			_aimAngle = Mathf.Clamp(angle, -MAX_AIM_ANGLE, MAX_AIM_ANGLE);
			return true;
		}

		private Vector2 ToWorld(Vector2 screenPosition)
		{
			return gameplayCameraEngine.GetCamera().ScreenToWorldPoint(screenPosition);
		}

		private void UpdateBubbles()
		{
			Show(loadedBubble, _isHidden ? null : _currentBubble);
			Show(queuedBubble, _isHidden ? null : _nextBubble);
		}

		private static void Show(BubbleAppearanceBehaviour view, CannonBubbleData bubble)
		{
			view.gameObject.SetActive(bubble != null);
			if (bubble != null)
			{
				// Named like a bubble of the grid, as its look is what shows on the screen.
				view.name = "Bubble" + bubble.color;
				view.Setup(bubble.color);
			}
		}
	}
}
