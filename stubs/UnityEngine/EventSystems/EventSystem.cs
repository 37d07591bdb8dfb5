// Stand-in for the Unity engine (UnityEngine.EventSystems): the EventSystem, which turns the host's mouse into pointer and
// drag events on the topmost object under the pointer, the wheel into scroll events, has its input modules process
// (BaseInputModule), and taps an object for the host (Click).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		const float DoubleClickTime = 0.3f;
		static readonly List<EventSystem> s_systems = new List<EventSystem>();

		int m_DragThreshold = 10;

		[NonSerialized] PointerEventData m_Pointer;
		[NonSerialized] GameObject m_Press;
		[NonSerialized] GameObject m_Drag;
		[NonSerialized] bool m_EligibleForClick;
		[NonSerialized] float m_ClickTime = float.NegativeInfinity;

		static EventSystem()
		{
			Player.s_onReset += () => s_systems.Clear();
		}

		// The first enabled event system; none while input is blocked by disabling it.
		public static EventSystem current
		{
			get
			{
				s_systems.RemoveAll(s => s == null);
				return s_systems.Count > 0 ? s_systems[0] : null;
			}
		}

		public int pixelDragThreshold
		{
			get { return m_DragThreshold; }
			set { m_DragThreshold = value; }
		}

		void OnEnable()
		{
			s_systems.Add(this);
		}

		void OnDisable()
		{
			s_systems.Remove(this);
			m_Pointer = null;
			m_Press = m_Drag = null;
			m_EligibleForClick = false;
		}

		void Update()
		{
			if (current != this)
				return;
			Vector2 position = Input.mousePosition;
			if (m_Pointer == null)
				m_Pointer = new PointerEventData(this) { position = position };
			var data = m_Pointer;
			data.delta = position - data.position;
			data.position = position;
			data.button = PointerEventData.InputButton.Left;
			if (Input.GetMouseButtonDown(0))
				Press(data);
			if (Input.GetMouseButtonUp(0))
				Release(data);
			if (data.delta != Vector2.zero && m_Drag != null)
				Drag(data);
			data.scrollDelta = Input.mouseScrollDelta;
			if (data.scrollDelta != Vector2.zero)
				ExecuteEvents.ExecuteHierarchy(Raycast(position), data, ExecuteEvents.scrollHandler);
			foreach (var module in GetComponents<BaseInputModule>())
				if (module.isActiveAndEnabled)
					module.Process();
		}

		// The topmost object under the event's position, if any.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			var hit = Raycast(eventData.position);
			if (hit != null)
				raycastResults.Add(new RaycastResult { gameObject = hit });
		}

		void Press(PointerEventData data)
		{
			data.delta = Vector2.zero;
			data.dragging = false;
			data.useDragThreshold = true;
			data.pressPosition = data.position;
			m_EligibleForClick = true;
			var over = Raycast(data.position);
			var pressed = ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.pointerDownHandler);
			if (pressed == null)
				pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
			float time = Time.unscaledTime;
			data.clickCount = pressed != null && pressed == m_Press && time - m_ClickTime < DoubleClickTime ? data.clickCount + 1 : 1;
			m_ClickTime = time;
			m_Press = pressed;
			m_Drag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
			if (m_Drag != null)
				ExecuteEvents.Execute(m_Drag, data, ExecuteEvents.initializePotentialDrag);
		}

		void Release(PointerEventData data)
		{
			ExecuteEvents.Execute(m_Press, data, ExecuteEvents.pointerUpHandler);
			var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(Raycast(data.position));
			if (m_Press != null && m_Press == clickHandler && m_EligibleForClick)
				ExecuteEvents.Execute(m_Press, data, ExecuteEvents.pointerClickHandler);
			m_EligibleForClick = false;
			if (m_Drag != null && data.dragging)
				ExecuteEvents.Execute(m_Drag, data, ExecuteEvents.endDragHandler);
			data.dragging = false;
			m_Drag = null;
		}

		void Drag(PointerEventData data)
		{
			if (!data.dragging && (!data.useDragThreshold || (data.pressPosition - data.position).sqrMagnitude >= m_DragThreshold * m_DragThreshold))
			{
				ExecuteEvents.Execute(m_Drag, data, ExecuteEvents.beginDragHandler);
				data.dragging = true;
			}
			if (!data.dragging)
				return;
			if (m_Press != m_Drag)
			{
				ExecuteEvents.Execute(m_Press, data, ExecuteEvents.pointerUpHandler);
				m_EligibleForClick = false;
				m_Press = null;
			}
			ExecuteEvents.Execute(m_Drag, data, ExecuteEvents.dragHandler);
		}

		// A tap on the target for the host: pointer down, up and click, each to the nearest handler up the parents, as when
		// the pointer goes down and up over it. False if input is blocked or nothing took the events.
		public static bool Click(GameObject target)
		{
			var system = current;
			if (system == null || target == null || !target.activeInHierarchy)
				return false;
			var data = new PointerEventData(system) { button = PointerEventData.InputButton.Left, clickCount = 1 };
			data.position = data.pressPosition = ScreenPosition(target);
			var pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
			bool handled = pressed != null;
			if (pressed == null)
				pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
			handled |= ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
			if (pressed != null && pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(target))
				handled |= ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler);
			return handled;
		}

		// Where an object is on the screen: the centre of its rect for UI (whose world space is screen pixels), else its
		// position through the main camera.
		public static Vector2 ScreenPosition(GameObject target)
		{
			if (IsUI(target))
				return WorldRect(target.transform as RectTransform).center;
			var camera = MainCamera();
			return camera != null ? (Vector2)camera.WorldToScreenPoint(target.transform.position) : (Vector2)target.transform.position;
		}

		static bool IsUI(GameObject go)
		{
			if (go.GetComponentInParent<Canvas>() != null || go.GetComponent<Selectable>() != null)
				return true;
			foreach (var graphic in go.GetComponents<Graphic>())
				if (graphic.isScreenSpace)
					return true;
			return false;
		}

		static Camera MainCamera()
		{
			Camera first = null;
			foreach (var camera in FindObjectsOfType<Camera>())
			{
				if (camera.CompareTag("MainCamera"))
					return camera;
				first ??= camera;
			}
			return first;
		}

		static Rect WorldRect(RectTransform rectTransform)
		{
			var corners = new Vector3[4];
			rectTransform.GetWorldCorners(corners);
			float xMin = corners[0].x, xMax = corners[0].x, yMin = corners[0].y, yMax = corners[0].y;
			foreach (var c in corners)
			{
				xMin = Mathf.Min(xMin, c.x);
				xMax = Mathf.Max(xMax, c.x);
				yMin = Mathf.Min(yMin, c.y);
				yMax = Mathf.Max(yMax, c.y);
			}
			return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}

		// The topmost raycast target under a screen point: active Graphics whose rect holds it (UI world space is screen
		// pixels), ordered by their Canvas's sortingOrder, then by hierarchy order (later is on top); under the UI, the
		// topmost 2D collider at that point in the main camera's world.
		internal static GameObject Raycast(Vector2 screenPosition)
		{
			GameObject best = null;
			int bestOrder = int.MinValue;
			foreach (var go in GameObject.s_all.ToArray())
				if (go.transform.parent == null && go.activeInHierarchy)
					Visit(go, screenPosition, ref best, ref bestOrder);
			if (best != null)
				return best;
			var camera = MainCamera();
			if (camera == null)
				return null;
			var collider = Physics2D.OverlapPoint(camera.ScreenToWorldPoint(screenPosition));
			return collider != null ? collider.gameObject : null;
		}

		static void Visit(GameObject go, Vector2 point, ref GameObject best, ref int bestOrder)
		{
			foreach (var c in go.m_Components)
				if (c is Graphic graphic && graphic.enabled && graphic.raycastTarget && graphic.isScreenSpace
					&& WorldRect(graphic.rectTransform).Contains(point) && BlocksRaycasts(go))
				{
					var canvas = go.GetComponentInParent<Canvas>();
					int order = canvas != null ? canvas.sortingOrder : 0;
					if (order >= bestOrder)
					{
						best = go;
						bestOrder = order;
					}
					break;
				}
			foreach (var child in go.transform.m_Children.ToArray())
				if (child.gameObject.activeSelf)
					Visit(child.gameObject, point, ref best, ref bestOrder);
		}

		static bool BlocksRaycasts(GameObject go)
		{
			for (var t = go.transform; t != null; t = t.parent)
				foreach (var group in t.GetComponents<CanvasGroup>())
					if (group.enabled && !group.blocksRaycasts)
						return false;
			return true;
		}
	}

	// An input module on the EventSystem's object: the EventSystem has it process input each frame.
	public abstract class BaseInputModule : MonoBehaviour
	{
		protected EventSystem eventSystem
		{
			get { return GetComponent<EventSystem>(); }
		}

		public abstract void Process();
	}
}
