// Stand-in for the Unity engine (UnityEngine): Input (mouse, touch and keys fed by the host), Screen and Camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static Vector3 s_mousePosition;
		static bool s_mouseDown;
		static int s_downFrame = -1, s_upFrame = -1;
		static readonly Dictionary<KeyCode, int> s_keyFrames = new Dictionary<KeyCode, int>();
		// A second finger beside the mouse's (a pinch), the wheel and the typed text of one frame.
		static Vector2? s_secondTouch;
		static Vector2 s_scrollDelta;
		static string s_typed = "";
		static int s_scrollFrame = -1, s_typedFrame = -1;

		public static bool mousePresent
		{
			get { return true; }
		}

		public static Vector3 mousePosition
		{
			get { return s_mousePosition; }
		}

		// The mouse's finger and a second one while that is down, else none.
		public static int touchCount
		{
			// Never 1 here: a lone mouse press gives 0 and a second finger gives 2, while Unity
			// counts every finger on the screen.
			get { return s_secondTouch.HasValue ? 2 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount)
				throw new UnityException("Index out of bounds.");
			return new Touch { position = index == 0 ? (Vector2)s_mousePosition : s_secondTouch.Value };
		}

		internal static Vector2 mouseScrollDelta
		{
			get { return s_scrollFrame == Time.frameCount ? s_scrollDelta : Vector2.zero; }
		}

		// The characters typed in this frame ('\n' for Enter).
		internal static string inputString
		{
			get { return s_typedFrame == Time.frameCount ? s_typed : ""; }
		}

		public static bool GetMouseButton(int button)
		{
			// Only the left button (0) is tracked here, by this and the Down/Up checks; Unity also
			// reports 1 and 2 for the right and middle buttons.
			return button == 0 && s_mouseDown;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_downFrame == Time.frameCount;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_upFrame == Time.frameCount;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_keyFrames.TryGetValue(key, out int frame) && frame == Time.frameCount;
		}

		// The host's changes take effect in the next frame.
		internal static void SetMouse(Vector3 position, bool down)
		{
			s_mousePosition = position;
			if (down != s_mouseDown)
			{
				if (down)
					s_downFrame = Time.frameCount + 1;
				else
					s_upFrame = Time.frameCount + 1;
			}
			s_mouseDown = down;
		}

		internal static void PressKey(KeyCode key)
		{
			s_keyFrames[key] = Time.frameCount + 1;
		}

		internal static void SetSecondTouch(Vector2? position)
		{
			s_secondTouch = position;
		}

		internal static void Scroll(float delta)
		{
			s_scrollDelta = new Vector2(0f, delta);
			s_scrollFrame = Time.frameCount + 1;
		}

		internal static void Type(string text)
		{
			s_typed = text;
			s_typedFrame = Time.frameCount + 1;
		}

		internal static void Reset()
		{
			s_mousePosition = Vector3.zero;
			s_mouseDown = false;
			s_downFrame = s_upFrame = s_scrollFrame = s_typedFrame = -1;
			s_keyFrames.Clear();
			s_secondTouch = null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size defaults to 1080 by 1920 and is settable here, while Unity's width and height
		/// are read-only and follow the real screen.
		/// </summary>
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static float dpi { get; set; } = 0f;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect
		{
			get { return Screen.width / (float)Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			float x = (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float y = (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
			return new Vector3(centre.x + x, centre.y + y, centre.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			float x = (offset.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width;
			float y = (offset.y / (2f * orthographicSize) + 0.5f) * Screen.height;
			return new Vector3(x, y, offset.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

	}
}
