// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence, and how they move along their timeline.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>
	/// The WorldAxisAdd member is absent from this stub, but DOTween's RotateMode has it.
	/// </summary>
	public enum RotateMode
	{
		Fast,
		FastBeyond360,
		LocalAxisAdd
	}

	/// <summary>
	/// Only Normal exists in this stub, but DOTween's UpdateType also has Late, Fixed and Manual.
	/// </summary>
	public enum UpdateType
	{
		Normal
	}

	public abstract class Tween
	{
		internal object m_Id;
		internal object m_Target;
		internal bool m_Active = true;
		internal bool m_Playing = true;
		internal bool m_Complete;
		internal bool m_AutoKill = true;
		internal bool m_Independent;
		internal int m_Loops = 1;
		internal float m_Delay;
		internal float m_ElapsedDelay;
		internal float m_Duration;
		internal int m_Loop;
		internal float m_Pos = -1f;
		internal Sequence m_Parent;
		internal Ease m_Ease = Ease.OutQuad;
		internal float m_Overshoot = 1.70158f;
		internal TweenCallback m_OnComplete;

		internal Tween()
		{
			DOTween.Add(this);
		}

		/// <summary>
		/// In this stub a destroyed Unity target only makes Render skip the setter, so the tween
		/// keeps running to its end and still calls OnComplete. DOTween's safe mode kills such a
		/// tween instead.
		/// </summary>
		internal bool TargetGone
		{
			get { return m_Target is UnityEngine.Object o && o == null; }
		}

		// Puts the timeline at pos (0..duration) of the current loop; callbacks fire only when playing.
		internal abstract void Render(float pos, bool callbacks);

		// Back to the start of a loop: what was played returns to its start values.
		internal abstract void RewindLoop();

		internal void Goto(int loop, float pos, bool callbacks)
		{
			if (loop != m_Loop)
			{
				if (callbacks && loop > m_Loop)
					for (int n = Math.Min(loop - m_Loop, 100); n > 0 && m_Active; n--)
					{
						Render(m_Duration, true);
						RewindLoop();
					}
				else
					RewindLoop();
				m_Loop = loop;
			}
			if (m_Active)
				Render(pos, callbacks);
		}

		// A nested tween, moved by its sequence to e seconds after its start.
		internal void GotoElapsed(float e, bool callbacks)
		{
			int loops = Math.Max(1, m_Loops);
			int loop = m_Duration > 0f ? Math.Min(loops - 1, (int)(e / m_Duration)) : 0;
			Goto(loop, Mathf.Max(0f, e - loop * m_Duration), callbacks);
			if (e >= m_Duration * loops && !m_Complete)
			{
				m_Complete = true;
				if (callbacks)
					DOTween.Call(m_OnComplete);
			}
			else if (e < m_Duration * loops)
				m_Complete = false;
		}

		// A top-level tween, moved on by the manager.
		internal void Advance(float dt)
		{
			if (m_ElapsedDelay < m_Delay)
			{
				m_ElapsedDelay += dt;
				if (m_ElapsedDelay < m_Delay)
					return;
				dt = m_ElapsedDelay - m_Delay;
				m_ElapsedDelay = m_Delay;
			}
			int loop = m_Loop;
			float pos = Mathf.Max(0f, m_Pos) + dt;
			if (m_Duration <= 0f)
			{
				pos = 0f;
				if (m_Loops >= 0)
					loop = m_Loops - 1;
			}
			else if (pos > m_Duration)
			{
				int k = (int)Math.Ceiling(pos / m_Duration) - 1;
				if (m_Loops >= 0)
					k = Math.Min(k, m_Loops - 1 - loop);
				loop += k;
				pos -= k * m_Duration;
			}
			bool done = m_Loops >= 0 && loop >= m_Loops - 1 && pos >= m_Duration;
			if (done)
				pos = m_Duration;
			Goto(loop, pos, true);
			if (done && m_Active && !m_Complete)
				Finish();
		}

		void Finish()
		{
			m_Complete = true;
			m_Playing = false;
			DOTween.Call(m_OnComplete);
			if (m_AutoKill && m_Complete)
				DoKill();
		}

		// To the end without the sequence's own callbacks, then OnComplete; endless loops have no end.
		internal void DoComplete()
		{
			if (!m_Active || m_Complete || m_Loops < 0)
				return;
			m_ElapsedDelay = m_Delay;
			Goto(m_Loops - 1, m_Duration, false);
			if (m_Active)
				Finish();
		}

		internal void DoRewind(bool includeDelay)
		{
			if (includeDelay)
				m_ElapsedDelay = 0f;
			RewindLoop();
			m_Loop = 0;
			m_Complete = false;
		}

		internal void DoKill()
		{
			if (!m_Active)
				return;
			m_Active = false;
			m_Playing = false;
			if (this is Sequence s)
				foreach (var item in s.m_Items)
					item.m_Tween?.DoKill();
			DOTween.Remove(this);
		}
	}

	public abstract class Tweener : Tween
	{
		internal abstract void SetFrom(bool relative);
	}

	sealed class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> m_Getter;
		readonly DOSetter<T> m_Setter;
		readonly Func<T, T, float, T> m_Lerp;
		readonly Func<T, T, T> m_Add;
		readonly T m_Given;
		internal T m_Start;
		internal T m_End;
		internal Action m_OnStartup;
		bool m_Started;

		internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
		{
			m_Target = target;
			m_Getter = getter;
			m_Setter = setter;
			m_Given = endValue;
			m_Duration = Mathf.Max(0f, duration);
			m_Lerp = lerp;
			m_Add = add;
		}

		void Startup()
		{
			m_Started = true;
			m_Start = m_Getter();
			m_End = m_Given;
			m_OnStartup?.Invoke();
		}

		// The target jumps to the given value (or current + given) and tweens back to where it was.
		internal override void SetFrom(bool relative)
		{
			if (!m_Active || m_Started || TargetGone)
				return;
			m_Started = true;
			m_End = m_Getter();
			m_Start = relative ? m_Add(m_End, m_Given) : m_Given;
			m_OnStartup?.Invoke();
			m_Setter(m_Start);
		}

		internal override void Render(float pos, bool callbacks)
		{
			m_Pos = pos;
			if (TargetGone)
				return;
			if (!m_Started)
				Startup();
			float k = m_Duration <= 0f ? 1f : EaseCurves.Evaluate(m_Ease, pos / m_Duration, m_Overshoot);
			m_Setter(k >= 1f ? m_End : k == 0f ? m_Start : m_Lerp(m_Start, m_End, k));
		}

		internal override void RewindLoop()
		{
			if (m_Pos >= 0f)
				Render(0f, false);
			m_Pos = -1f;
		}
	}

	public sealed class Sequence : Tween
	{
		internal sealed class Item
		{
			internal float m_Start;
			internal float m_Full;
			internal Tween m_Tween;
			internal TweenCallback m_Callback;
		}

		internal readonly List<Item> m_Items = new List<Item>();

		internal Sequence()
		{
			m_Ease = Ease.Linear;
		}

		public Sequence Insert(float atPosition, Tween t)
		{
			// In this stub a killed or already nested tween is ignored without any message, but
			// DOTween logs an error for these.
			if (t == null || !t.m_Active || t.m_Parent != null || t == this)
				return this;
			DOTween.Remove(t);
			t.m_Parent = this;
			t.m_Playing = false;
			var item = new Item { m_Start = atPosition, m_Tween = t, m_Full = t.m_Duration * Math.Max(1, t.m_Loops) };
			m_Items.Add(item);
			m_Duration = Mathf.Max(m_Duration, atPosition + item.m_Full);
			return this;
		}

		public Sequence Append(Tween t)
		{
			return Insert(m_Duration, t);
		}

		public Sequence InsertCallback(float atPosition, TweenCallback callback)
		{
			m_Items.Add(new Item { m_Start = atPosition, m_Callback = callback });
			m_Duration = Mathf.Max(m_Duration, atPosition);
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			return InsertCallback(m_Duration, callback);
		}

		// Steps from the last position to pos through every start, end and callback time between, in time order.
		internal override void Render(float pos, bool callbacks)
		{
			float from = m_Pos;
			if (pos < from)
			{
				RewindLoop();
				from = -1f;
			}
			var points = new List<float> { pos };
			foreach (var item in m_Items)
			{
				if (item.m_Start > from && item.m_Start < pos)
					points.Add(item.m_Start);
				float end = item.m_Start + item.m_Full;
				if (item.m_Tween != null && end > from && end < pos)
					points.Add(end);
			}
			points.Sort();
			float prev = from;
			for (int p = 0; p < points.Count; p++)
			{
				float b = points[p];
				if (p > 0 && b == points[p - 1])
					continue;
				foreach (var item in m_Items.ToArray())
				{
					if (!m_Active)
						return;
					if (item.m_Tween != null)
					{
						if (item.m_Start <= b && item.m_Start + item.m_Full > prev)
							item.m_Tween.GotoElapsed(Mathf.Clamp(b - item.m_Start, 0f, item.m_Full), callbacks);
					}
					else if (callbacks && item.m_Start > prev && item.m_Start <= b)
						DOTween.Call(item.m_Callback);
				}
				prev = b;
				m_Pos = b;
			}
			m_Pos = pos;
		}

		internal override void RewindLoop()
		{
			for (int i = m_Items.Count - 1; i >= 0; i--)
			{
				var t = m_Items[i].m_Tween;
				if (t == null)
					continue;
				t.RewindLoop();
				t.m_Loop = 0;
				t.m_Complete = false;
			}
			m_Pos = -1f;
		}
	}
}
