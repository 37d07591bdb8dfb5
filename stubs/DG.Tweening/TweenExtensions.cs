// Stand-in for DOTween (DG.Tweening): the settings and controls that chain on a tween (SetEase, From, Pause, Kill, WaitForCompletion...).
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
		{
			if (t != null)
				t.m_AutoKill = autoKillOnCompletion;
			return t;
		}

		// Tweens are never pooled here, so a kept reference to a killed tween stays dead.
		public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween
		{
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween
		{
			if (t != null)
				t.m_Id = id;
			return t;
		}

		// -1 loops forever; each loop restarts from the beginning.
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (t != null)
				t.m_Loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t != null)
				t.m_Delay = Mathf.Max(0f, delay);
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null)
				t.m_Ease = ease;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
		{
			if (t != null)
			{
				t.m_Ease = ease;
				t.m_Overshoot = overshoot;
			}
			return t;
		}

		// True runs on unscaled time, so the tween plays while Time.timeScale is 0.
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			if (t != null)
				t.m_Independent = isIndependentUpdate;
			return t;
		}

		public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
		{
			return t.SetUpdate(isIndependentUpdate);
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null)
				t.m_OnComplete = action;
			return t;
		}

		public static T From<T>(this T t) where T : Tweener
		{
			return t.From(false);
		}

		public static T From<T>(this T t, bool isRelative) where T : Tweener
		{
			t?.SetFrom(isRelative);
			return t;
		}
	}

	// Controls act on top-level tweens only: a nested tween is driven by its sequence.
	public static class TweenExtensions
	{
		static bool Controllable(Tween t)
		{
			return t != null && t.m_Active && t.m_Parent == null;
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			if (Controllable(t))
				t.m_Playing = false;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (Controllable(t) && !t.m_Complete)
				t.m_Playing = true;
			return t;
		}

		public static void Restart(this Tween t, bool includeDelay = true)
		{
			if (!Controllable(t))
				return;
			t.DoRewind(includeDelay);
			t.m_Playing = true;
		}

		public static void Rewind(this Tween t, bool includeDelay = true)
		{
			if (!Controllable(t))
				return;
			t.DoRewind(includeDelay);
			t.m_Playing = false;
		}

		public static void Kill(this Tween t, bool complete = false)
		{
			if (!Controllable(t))
				return;
			if (complete)
				t.DoComplete();
			t.DoKill();
		}

		public static bool IsActive(this Tween t)
		{
			return t != null && t.m_Active;
		}

		// Waits while the tween is alive and not complete.
		public static CustomYieldInstruction WaitForCompletion(this Tween t)
		{
			return t == null ? null : new Wait(t);
		}

		sealed class Wait : CustomYieldInstruction
		{
			readonly Tween m_Tween;

			internal Wait(Tween tween)
			{
				m_Tween = tween;
			}

			public override bool keepWaiting
			{
				get { return m_Tween.m_Active && !m_Tween.m_Complete; }
			}
		}
	}
}
