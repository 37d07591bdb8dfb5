/*
 * Data and dispatch helpers for a two-finger pinch gesture. PinchEventData holds the two pointers
 * and the pinch delta. MultiTouchModuleEvents exposes ExecuteEvents delegates that pass that data
 * to begin, end and pinch handlers.
 */
namespace UnityEngine.EventSystems
{
	public class PinchEventData : BaseEventData
	{
		public PinchEventData (EventSystem ES, float d = 0.0f) : base (ES)
		{
			pinchDelta = d;
		}

		public float pinchDelta;
		/// <summary>
		/// Midpoint of the two pointers, since Lerp at 0.5 is their average. Both entries of data
		/// must be assigned first, because the array starts with two nulls.
		/// </summary>
		public Vector2 position {
			get {
				return Vector2.Lerp (data [0].position, data [1].position, .5f);
			}
		}

		public PointerEventData[] data = new PointerEventData[2];
	}

	public static class MultiTouchModuleEvents
	{
		/// <summary>
		/// Each Execute overload casts the generic event data to PinchEventData before calling the
		/// handler. The matching property hands the overload to ExecuteEvents as a delegate.
		/// </summary>
		static void Execute (IBeginMultiTouchHandler handler, BaseEventData eventData)
		{
			handler.OnBeginMultiTouch (ExecuteEvents.ValidateEventData<PinchEventData> (eventData));
		}

		public static ExecuteEvents.EventFunction<IBeginMultiTouchHandler> beginMultiTouchHandler {
			get {
				return Execute;
			}
		}

		static void Execute (IEndMultiTouchHandler handler, BaseEventData eventData)
		{
			handler.OnEndMultiTouch (ExecuteEvents.ValidateEventData<PinchEventData> (eventData));
		}

		public static ExecuteEvents.EventFunction<IEndMultiTouchHandler> endMultiTouchHandler {
			get {
				return Execute;
			}
		}

		static void Execute (IPinchHandler handler, BaseEventData eventData)
		{
			handler.OnPinch (ExecuteEvents.ValidateEventData<PinchEventData> (eventData));
		}

		public static ExecuteEvents.EventFunction<IPinchHandler> pinchHandler {
			get {
				return Execute;
			}
		}
	}
}
