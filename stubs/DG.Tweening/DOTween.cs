// Stand-in for DOTween (DG.Tweening): the DOTween entry points and the manager that plays tweens on the engine clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> s_tweens = new List<Tween>();

		static DOTween()
		{
			Player.s_onUpdate += Update;
			Player.s_onReset += Clear;
		}

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float>(null, getter, setter, endValue, duration, Ops.Lerp, Ops.Add);
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return new TweenerCore<int>(null, getter, setter, endValue, duration, Ops.Lerp, Ops.Add);
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return new TweenerCore<Color>(null, getter, setter, endValue, duration, Ops.Lerp, Ops.Add);
		}

		/// <summary>
		/// No complete option here, unlike DOTween's KillAll(bool complete = false), so every tween
		/// stops where it stands and none jumps to its end first.
		/// </summary>
		public static int KillAll()
		{
			var all = s_tweens.ToArray();
			foreach (var t in all)
				t.DoKill();
			return all.Length;
		}

		// The playing top-level tweens with that id, or null if there are none.
		public static List<Tween> TweensById(object id)
		{
			var found = s_tweens.FindAll(t => t.m_Active && Equals(t.m_Id, id));
			return found.Count > 0 ? found : null;
		}

		internal static int KillTarget(object target, bool complete)
		{
			int count = 0;
			foreach (var t in s_tweens.ToArray())
			{
				if (!t.m_Active || !ReferenceEquals(t.m_Target, target))
					continue;
				if (complete)
					t.DoComplete();
				t.DoKill();
				count++;
			}
			return count;
		}

		internal static void Add(Tween t)
		{
			s_tweens.Add(t);
		}

		internal static void Remove(Tween t)
		{
			s_tweens.Remove(t);
		}

		// Errors in callbacks are logged and the tween goes on, as in DOTween's safe mode.
		internal static void Call(TweenCallback callback)
		{
			if (callback == null)
				return;
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e);
			}
		}

		static void Update()
		{
			foreach (var t in s_tweens.ToArray())
			{
				if (!t.m_Active)
					continue;
				if (t.TargetGone)
				{
					t.DoKill();
					continue;
				}
				if (!t.m_Playing)
					continue;
				float dt = t.m_Independent ? Time.unscaledDeltaTime : Time.deltaTime;
				if (dt <= 0f)
					continue;
				try
				{
					t.Advance(dt);
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween: a tween that failed was killed: " + e);
					t.DoKill();
				}
			}
		}

		static void Clear()
		{
			foreach (var t in s_tweens.ToArray())
				t.DoKill();
			s_tweens.Clear();
		}
	}

	static class Ops
	{
		internal static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
		internal static int Lerp(int a, int b, float t) { return (int)Math.Round(a + (b - a) * t); }
		internal static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return a + (b - a) * t; }
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		internal static Color Lerp(Color a, Color b, float t) { return a + (b - a) * t; }
		internal static float Add(float a, float b) { return a + b; }
		internal static int Add(int a, int b) { return a + b; }
		internal static Vector2 Add(Vector2 a, Vector2 b) { return a + b; }
		internal static Vector3 Add(Vector3 a, Vector3 b) { return a + b; }
		internal static Color Add(Color a, Color b) { return a + b; }
	}
}
