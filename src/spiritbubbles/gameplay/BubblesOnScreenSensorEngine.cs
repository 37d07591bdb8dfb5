using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A trigger covering the screen that reports each bubble coming into it for the first time.
	/// </summary>
	[RequireComponent(typeof(BoxCollider2D))]
	public class BubblesOnScreenSensorEngine : BaseEngine, IBubblesOnScreenSensorEngine
	{
		public BubblesOnScreenSensorEngine()
		{
			BubbleEnteredScreenSignal = new Signal<BubbleData>();
		}

		public Signal<BubbleData> BubbleEnteredScreenSignal { get; private set; }

		private void Awake()
		{
			GetComponent<BoxCollider2D>().isTrigger = true;
		}

		private void OnTriggerEnter2D(Collider2D otherCollider)
		{
			if (!otherCollider.CompareTag(Tags.BUBBLE))
			{
				return;
			}
			var bubble = otherCollider.GetComponent<BubbleBehaviour>();
			if (bubble != null && bubble.data != null && !bubble.data.isOnScreen)
			{
				BubbleEnteredScreenSignal.Dispatch(bubble.data);
			}
		}
	}
}
