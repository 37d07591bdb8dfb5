using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Passes two-finger touches to the multi-touch handler under their midpoint through
	/// MultiTouchModuleEvents: begin when the second finger goes down, a pinch for each change in
	/// the fingers' distance (in pixels, positive as they spread), end when a finger lifts.
	/// </summary>
	public class MultiTouchModule : BaseInputModule
	{
		private readonly List<RaycastResult> _raycastResults = new List<RaycastResult> ();
		private PinchEventData _pinch;
		private GameObject _target;
		private float _distance;

		public override void Process ()
		{
			if (Input.touchCount < 2) {
				if (_pinch != null) {
					ExecuteEvents.Execute (_target, _pinch, MultiTouchModuleEvents.endMultiTouchHandler);
					_pinch = null;
				}
				return;
			}
			bool begins = _pinch == null;
			if (begins) {
				_pinch = new PinchEventData (eventSystem);
				_pinch.data [0] = new PointerEventData (eventSystem);
				_pinch.data [1] = new PointerEventData (eventSystem);
			}
			_pinch.data [0].position = Input.GetTouch (0).position;
			_pinch.data [1].position = Input.GetTouch (1).position;
			float distance = Vector2.Distance (_pinch.data [0].position, _pinch.data [1].position);
			if (begins) {
				eventSystem.RaycastAll (new PointerEventData (eventSystem) { position = _pinch.position }, _raycastResults);
				_target = ExecuteEvents.GetEventHandler<IPinchHandler> (_raycastResults.Count > 0 ? _raycastResults [0].gameObject : null);
				ExecuteEvents.Execute (_target, _pinch, MultiTouchModuleEvents.beginMultiTouchHandler);
			} else if (distance != _distance) {
				_pinch.pinchDelta = distance - _distance;
				ExecuteEvents.Execute (_target, _pinch, MultiTouchModuleEvents.pinchHandler);
			}
			_distance = distance;
		}
	}
}
