// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	// A yield instruction that waits while keepWaiting is true; nested like an IEnumerator.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_Until;

		public WaitForSecondsRealtime(float time)
		{
			m_Until = Time.realtimeSinceStartup + time;
		}

		public override bool keepWaiting
		{
			get { return Time.realtimeSinceStartup < m_Until; }
		}
	}

	/// <summary>
	/// Unlike Unity's AsyncOperation, this one offers only isDone: there is no progress, priority,
	/// allowSceneActivation or completed event, and isDone turns true all at once when
	/// SceneManager.ProcessLoads runs the load at the start of a frame.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;

		public bool isDone
		{
			get { return m_Done; }
		}

		internal void Complete()
		{
			m_Done = true;
		}
	}

	// A running coroutine: a stack of enumerators stepped by the player loop.
	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> s_running = new List<Coroutine>();

		readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Waiting;
		float m_WaitUntil;
		int m_StartFrame;
		internal bool m_Finished;

		Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine(owner, routine);
			owner.m_Coroutines.Add(coroutine);
			s_running.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal void Stop()
		{
			m_Finished = true;
			m_Stack.Clear();
			m_Owner.m_Coroutines.Remove(this);
			s_running.Remove(this);
		}

		internal static void ResumeAll(bool fixedStep)
		{
			foreach (var c in s_running.ToArray())
				if (!c.m_Finished && c.Ready(fixedStep))
					c.Step();
		}

		// What the engine does when a load or a nested coroutine ends: the coroutines waiting on it go on at once.
		internal static void ResumeWaitingOn(object awaited)
		{
			foreach (var c in s_running.ToArray())
				if (!c.m_Finished && c.m_Waiting == awaited)
					c.Step();
		}

		internal static void StopAll()
		{
			foreach (var c in s_running.ToArray())
				c.Stop();
		}

		bool Ready(bool fixedStep)
		{
			switch (m_Waiting)
			{
				case WaitForFixedUpdate _:
					return fixedStep;
				case null:
					return !fixedStep && Time.frameCount > m_StartFrame;
				case WaitForSeconds _:
					return !fixedStep && Time.frameCount > m_StartFrame && Time.time >= m_WaitUntil;
				case Coroutine other:
					return !fixedStep && other.m_Finished;
				case AsyncOperation op:
					return !fixedStep && op.isDone;
				default:
					return !fixedStep;
			}
		}

		void Step()
		{
			m_Waiting = null;
			while (m_Stack.Count > 0 && !m_Finished)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (m_Finished)
					return;
				if (!moved)
				{
					m_Stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					m_Stack.Push(nested);
					continue;
				}
				if (current is Coroutine other && other.m_Finished)
					continue;
				if (current is AsyncOperation op && op.isDone)
				{
					m_Waiting = op;
					m_StartFrame = Time.frameCount;
					return;
				}
				m_Waiting = current;
				m_StartFrame = Time.frameCount;
				if (current is WaitForSeconds wait)
					m_WaitUntil = Time.time + wait.m_Seconds;
				return;
			}
			if (!m_Finished)
			{
				Stop();
				ResumeWaitingOn(this);
			}
		}
	}
}
