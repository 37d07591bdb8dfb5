using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The balloon's collider, a trigger tagged as a lifting balloon; what touches it finds the
	/// balloon through it (on the same object or above).
	/// </summary>
	[RequireComponent(typeof(CircleCollider2D))]
	public class LiftingBalloonColliderBehaviour : MonoBehaviour
	{
		private LiftingBalloonBehaviour _liftingBalloon;

		public LiftingBalloonBehaviour liftingBalloon
		{
			get
			{
				if (_liftingBalloon == null)
				{
					_liftingBalloon = GetComponentInParent<LiftingBalloonBehaviour>();
				}
				return _liftingBalloon;
			}
		}

		private void Awake()
		{
			gameObject.tag = Tags.LIFTING_BALLOON;
			GetComponent<CircleCollider2D>().isTrigger = true;
		}
	}
}
