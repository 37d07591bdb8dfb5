/*
 * Forwards Unity's per-step trigger-stay callback to a signal when enabled, skipping any collider
 * whose game object is itself inactive (activeSelf false).
 */
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	public class ColliderStayEventsReporter : MonoBehaviour
	{
		public bool isReportingTriggerStay;
		public Signal<Collider2D> triggerStaySignal = new Signal<Collider2D>();

		void OnTriggerStay2D(Collider2D otherCollider)
		{
			if (isReportingTriggerStay && otherCollider.gameObject.activeSelf)
			{
				triggerStaySignal.Dispatch(otherCollider);
			}
		}
	}
}
