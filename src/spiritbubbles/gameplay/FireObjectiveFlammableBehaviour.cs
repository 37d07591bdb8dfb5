using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Something to set on fire. Its collider is a trigger (the aiming line passes through it) and
	/// every bubble that enters it is reported; the flame shows while it is lit.
	/// </summary>
	[RequireComponent(typeof(CircleCollider2D))]
	public class FireObjectiveFlammableBehaviour : DataBehaviour<FireObjectiveFlammableData>
	{
		public SpriteRenderer flameRenderer;

		public Signal<FireObjectiveFlammableData, BubbleData> hitByBubbleSignal = new Signal<FireObjectiveFlammableData, BubbleData>();

		private void Awake()
		{
			gameObject.tag = Tags.FLAMMABLE;
			GetComponent<CircleCollider2D>().isTrigger = true;
		}

		public void ShowLit(bool isLit)
		{
			flameRenderer.gameObject.SetActive(isLit);
		}

		private void OnTriggerEnter2D(Collider2D otherCollider)
		{
			if (data == null || !otherCollider.CompareTag(Tags.BUBBLE))
			{
				return;
			}
			var bubble = otherCollider.GetComponent<BubbleBehaviour>();
			if (bubble != null && bubble.data != null)
			{
				hitByBubbleSignal.Dispatch(data, bubble.data);
			}
		}
	}
}
