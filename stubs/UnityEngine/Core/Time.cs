// Stand-in for the Unity engine (UnityEngine): the clock, advanced by the player loop's frames.
namespace UnityEngine
{
	public static class Time
	{
		static float s_timeScale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return s_timeScale; }
			// Negative values become 0 here; Unity instead logs an error for an out-of-range
			// scale.
			set { s_timeScale = Mathf.Max(0f, value); }
		}

		internal static void Reset()
		{
			s_timeScale = 1f;
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
