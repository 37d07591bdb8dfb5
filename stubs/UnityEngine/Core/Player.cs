// Stand-in for the Unity player: the frame loop that sends the messages, steps coroutines and physics, and the host's entry points.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		internal static SceneData s_building;
		internal static int s_suspend;
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> s_pendingDestroy = new List<Object>();
		static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		static readonly List<(float time, Action action)> s_timers = new List<(float, Action)>();
		static float s_fixedAccumulator;

		// Hooks of the other stand-ins: physics on each fixed step, tweens after the coroutines, resets between runs.
		internal static event Action<float> s_onFixedStep;
		internal static event Action s_onUpdate;
		internal static event Action s_onEndOfFrame;
		internal static event Action s_onReset;

		// The length of one frame, in seconds of real time.
		public static float frameTime = 1f / 30f;

		public static void RegisterScene(string name, params Type[] roots)
		{
			SceneManager.s_registry[name] = (roots, null);
		}

		// setup runs after the roots are added and their fields filled, before Awake.
		public static void RegisterScene(string name, Type[] roots, Action<Scene> setup)
		{
			SceneManager.s_registry[name] = (roots, setup);
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime));
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void Frame()
		{
			Frame(frameTime);
		}

		public static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			Time.realtimeSinceStartup += dt;
			float scaled = dt * Time.timeScale;
			SceneManager.ProcessLoads();

			s_fixedAccumulator += scaled;
			while (s_fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				s_fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				RunStarts();
				Broadcast("FixedUpdate");
				s_onFixedStep?.Invoke(Time.fixedDeltaTime);
				Coroutine.ResumeAll(true);
			}

			Time.deltaTime = scaled;
			Time.time += scaled;
			RunStarts();
			Broadcast("Update");
			RunTimers();
			Coroutine.ResumeAll(false);
			s_onUpdate?.Invoke();
			Broadcast("LateUpdate");
			EndOfFrame();
		}

		static void Broadcast(string message)
		{
			foreach (var mb in s_behaviours.ToArray())
				if (mb.m_Running && mb.m_Started && !mb.m_Destroyed)
					Messages.Send(mb, message);
		}

		static void RunStarts()
		{
			while (s_pendingStart.Count > 0)
			{
				var batch = s_pendingStart.ToArray();
				s_pendingStart.Clear();
				foreach (var mb in batch)
				{
					if (mb.m_Started || !mb.m_Running || mb.m_Destroyed)
						continue;
					mb.m_Started = true;
					if (Messages.Send(mb, "Start") is System.Collections.IEnumerator routine)
						mb.StartCoroutine(routine);
				}
			}
		}

		static void RunTimers()
		{
			foreach (var timer in s_timers.ToArray())
				if (Time.time >= timer.time)
				{
					s_timers.Remove(timer);
					timer.action();
				}
		}

		internal static void EndOfFrame()
		{
			s_onEndOfFrame?.Invoke();
			while (s_pendingDestroy.Count > 0)
			{
				var batch = s_pendingDestroy.ToArray();
				s_pendingDestroy.Clear();
				foreach (var obj in batch)
					obj.DestroyNow();
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			s_timers.Add((Time.time + delay, () => Object.Destroy(obj)));
		}

		internal static void OnComponentAdded(Component component)
		{
			if (component is MonoBehaviour mb)
				RefreshBehaviour(mb);
		}

		internal static void RefreshActivation(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb)
					RefreshBehaviour(mb);
			foreach (var child in go.transform.m_Children.ToArray())
				RefreshActivation(child.gameObject);
		}

		// Awake when the object first becomes active, then OnEnable/OnDisable as the behaviour starts or stops running.
		internal static void RefreshBehaviour(MonoBehaviour mb)
		{
			if (s_suspend > 0 || mb.m_Destroyed)
				return;
			bool active = mb.gameObject.activeInHierarchy;
			if (active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				s_behaviours.Add(mb);
				Messages.Send(mb, "Awake");
				if (mb.m_Destroyed)
					return;
				active = mb.gameObject.activeInHierarchy;
			}
			bool run = active && mb.enabled && mb.m_Awoken;
			if (run && !mb.m_Running)
			{
				mb.m_Running = true;
				if (!mb.m_Started)
					s_pendingStart.Add(mb);
				Messages.Send(mb, "OnEnable");
			}
			else if (!run && mb.m_Running)
			{
				mb.m_Running = false;
				Messages.Send(mb, "OnDisable");
			}
			if (!active)
				mb.StopAllCoroutines();
		}

		// OnApplicationPause to every running behaviour, as when the app goes to the background and back.
		public static void Pause(bool paused)
		{
			foreach (var mb in s_behaviours.ToArray())
				if (mb.m_Running)
					Messages.Send(mb, "OnApplicationPause", paused);
		}

		// The host's mouse: position in screen pixels and the left button.
		public static void SetPointer(float x, float y, bool down)
		{
			Input.SetMouse(new Vector3(x, y, 0f), down);
		}

		// A second finger down at (x, y) while the mouse's is, or lifted.
		public static void SetSecondPointer(float x, float y, bool down)
		{
			Input.SetSecondTouch(down ? new Vector2(x, y) : (Vector2?)null);
		}

		// The mouse wheel turned by delta (up is positive) in the next frame.
		public static void Scroll(float delta)
		{
			Input.Scroll(delta);
		}

		// Keys typed in the next frame ('\n' for Enter).
		public static void TypeText(string text)
		{
			Input.Type(text);
		}

		// A key held for the next frame (the device's back key is Escape).
		public static void PressKey(KeyCode key)
		{
			Input.PressKey(key);
		}

		// Destroys everything and resets the clock, so that a test starts from nothing.
		public static void Reset()
		{
			Coroutine.StopAll();
			foreach (var go in GameObject.s_all.ToArray())
				go.m_Destroyed = true;
			GameObject.s_all.Clear();
			s_behaviours.Clear();
			s_pendingStart.Clear();
			s_pendingDestroy.Clear();
			s_timers.Clear();
			s_fixedAccumulator = 0f;
			s_suspend = 0;
			s_building = null;
			Time.Reset();
			SceneManager.Reset();
			Input.Reset();
			AssetFiles.Reset();
			s_onReset?.Invoke();
		}
	}
}
