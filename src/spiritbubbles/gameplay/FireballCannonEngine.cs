using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The cannon of the fireball boost. Dragging aims it at the touch and releasing asks to shoot;
	/// a tap aims and asks to shoot at once. Touches below the cannon do not count. Angles are in
	/// degrees from straight up, positive to the left (counter-clockwise).
	/// </summary>
	public class FireballCannonEngine : BaseEngine, IFireballCannonEngine
	{
		public struct ShootFireballVO
		{
			public Vector2 startPosition;
			public float angle;
		}

		public GameplayCameraEngine gameplayCameraEngine;
		public Transform cannonView;
		public SpriteRenderer loadedFireball;
		public float maxAngle = 80f;
		/// <summary>
		/// How far from the cannon's centre the fireball leaves it.
		/// </summary>
		public float muzzleDistance = 1f;
		public float loadedFireballSpinSpeed = 180f;

		private float _angle;
		private bool _isAiming;

		public FireballCannonEngine()
		{
			RequestShootFireball = new Signal<ShootFireballVO>();
		}

		public Signal<ShootFireballVO> RequestShootFireball { get; private set; }

		private void Awake()
		{
			cannonView.gameObject.SetActive(false);
			loadedFireball.gameObject.SetActive(false);
		}

		public void Show()
		{
			_isAiming = false;
			SetAngle(0f);
			cannonView.gameObject.SetActive(true);
			loadedFireball.gameObject.SetActive(true);
		}

		public void Shoot()
		{
			_isAiming = false;
			loadedFireball.gameObject.SetActive(false);
		}

		public void Hide()
		{
			_isAiming = false;
			cannonView.gameObject.SetActive(false);
			loadedFireball.gameObject.SetActive(false);
		}

		public void HandleDragInput(Vector2 position, GameplayInputEngine.DragInputState state)
		{
			switch (state)
			{
				case GameplayInputEngine.DragInputState.Started:
				case GameplayInputEngine.DragInputState.InProgress:
					_isAiming = AimAt(position);
					break;
				case GameplayInputEngine.DragInputState.Ended:
					if (AimAt(position) && _isAiming)
					{
						RequestShot();
					}
					_isAiming = false;
					break;
				case GameplayInputEngine.DragInputState.Cancelled:
					_isAiming = false;
					break;
			}
		}

		public void HandleTapInput(Vector2 position)
		{
			if (AimAt(position))
			{
				RequestShot();
			}
		}

		public void HandleUpdate(float dt)
		{
			if (loadedFireball.gameObject.activeSelf)
			{
				loadedFireball.transform.localRotation *= Quaternion.Euler(0f, 0f, loadedFireballSpinSpeed * dt);
			}
		}

		/// <summary>
		/// Turns the cannon towards a screen position; false when it is not above the cannon.
		/// </summary>
		private bool AimAt(Vector2 screenPosition)
		{
			Vector2 worldPosition = gameplayCameraEngine.GetCamera().ScreenToWorldPoint(screenPosition);
			Vector2 direction = worldPosition - (Vector2)cannonView.position;
			if (direction.y <= 0f)
			{
				return false;
			}
			SetAngle(Mathf.Clamp(-Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg, -maxAngle, maxAngle));
			return true;
		}

		private void SetAngle(float angle)
		{
			_angle = angle;
			cannonView.localRotation = Quaternion.Euler(0f, 0f, angle);
		}

		private void RequestShot()
		{
			Vector2 direction = Quaternion.Euler(0f, 0f, _angle) * Vector2.up;
			RequestShootFireball.Dispatch(new ShootFireballVO
			{
				startPosition = (Vector2)cannonView.position + direction * muzzleDistance,
				angle = _angle
			});
		}
	}
}
