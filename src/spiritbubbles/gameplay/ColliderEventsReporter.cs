/*
 * Forwards Unity's 2D trigger and collision enter and exit callbacks to public signals, so other
 * code can react to this object's physics contacts by subscribing. Each callback is dispatched
 * only when its matching inspector flag is set; otherwise Unity's call is ignored.
 */
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	public class ColliderEventsReporter : MonoBehaviour
	{
		[Header("Trigger")]
		public bool isReportingTriggerEnter;
		public bool isReportingTriggerExit;

		[Header("Collision")]
		public bool isReportingCollisionEnter;
		public bool isReportingCollisionExit;

		/// <summary>
		/// The signals exist from field initialisation, so listeners can attach at any time, but
		/// nothing is dispatched until the matching flag is turned on.
		/// </summary>
		public Signal<Collider2D> triggerEnterSignal = new Signal<Collider2D>();
		public Signal<Collider2D> triggerExitSignal = new Signal<Collider2D>();
		public Signal<Collision2D> collisionEnterSignal = new Signal<Collision2D>();
		public Signal<Collision2D> collisionExitSignal = new Signal<Collision2D>();

		void OnTriggerEnter2D(Collider2D otherCollider)
		{
			if (isReportingTriggerEnter)
			{
				triggerEnterSignal.Dispatch(otherCollider);
			}
		}

		void OnTriggerExit2D(Collider2D otherCollider)
		{
			if (isReportingTriggerExit)
			{
				triggerExitSignal.Dispatch(otherCollider);
			}
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			if (isReportingCollisionEnter)
			{
				collisionEnterSignal.Dispatch(collision);
			}
		}

		void OnCollisionExit2D(Collision2D collision)
		{
			if (isReportingCollisionExit)
			{
				collisionExitSignal.Dispatch(collision);
			}
		}
	}
}
