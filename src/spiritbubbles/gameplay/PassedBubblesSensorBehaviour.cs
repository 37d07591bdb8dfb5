/*
 * Forwards each bubble-tagged collider that enters this trigger to the balloon's bottom-sensor
 * signal, passing the bubble's data and the balloon's data.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class PassedBubblesSensorBehaviour : MonoBehaviour
    {
		public ObjectiveBalloonBehaviour objectiveBalloon;

		public void OnTriggerEnter2D(Collider2D collision)
		{
			if (collision.CompareTag(Tags.BUBBLE))
			{
				// A bubble-tagged collider is expected to carry a BubbleBehaviour on the same
				// object.
				BubbleBehaviour bubble = collision.GetComponent<BubbleBehaviour>();
				objectiveBalloon.bubbleEntersBottomSensorSignal.Dispatch(bubble.data, objectiveBalloon.data);
			}
		}
	}
}
