namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Receivers of the two-finger events that MultiTouchModuleEvents passes to ExecuteEvents.
	/// </summary>
	public interface IBeginMultiTouchHandler : IEventSystemHandler
	{
		void OnBeginMultiTouch(PinchEventData eventData);
	}

	public interface IEndMultiTouchHandler : IEventSystemHandler
	{
		void OnEndMultiTouch(PinchEventData eventData);
	}

	public interface IPinchHandler : IEventSystemHandler
	{
		void OnPinch(PinchEventData eventData);
	}
}
