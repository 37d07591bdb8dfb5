// Stand-in for the Unity engine (UnityEngine.EventSystems): the data passed to event handlers, and a raycast's hit.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 scrollDelta { get; set; }
		public InputButton button { get; set; }
		public int clickCount { get; set; }
		public bool dragging { get; set; }
		public bool useDragThreshold { get; set; } = true;
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}
}
