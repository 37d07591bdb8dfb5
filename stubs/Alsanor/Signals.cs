// Stand-in for the Alsanor SDK's Alsanor.Signals: synchronous signals with unique listeners.
using System;

namespace Alsanor.Signals
{
	// Multicast-delegate semantics: Dispatch calls the listeners registered when it starts, so
	// listeners added or removed during a dispatch take effect from the next one.
	internal static class Listeners
	{
		internal static T Add<T>(T listeners, T listener) where T : Delegate
		{
			if (listener == null || (listeners != null && Array.IndexOf(listeners.GetInvocationList(), listener) >= 0))
			{
				return listeners;
			}
			return (T)Delegate.Combine(listeners, listener);
		}

		internal static T Remove<T>(T listeners, T listener) where T : Delegate
		{
			return (T)Delegate.Remove(listeners, listener);
		}
	}

	public class Signal
	{
		private Action listeners;

		public void AddListener(Action listener)
		{
			listeners = Listeners.Add(listeners, listener);
		}

		public void RemoveListener(Action listener)
		{
			listeners = Listeners.Remove(listeners, listener);
		}

		public void Dispatch()
		{
			listeners?.Invoke();
		}
	}

	public class Signal<T>
	{
		private Action<T> listeners;

		public void AddListener(Action<T> listener)
		{
			listeners = Listeners.Add(listeners, listener);
		}

		public void RemoveListener(Action<T> listener)
		{
			listeners = Listeners.Remove(listeners, listener);
		}

		public void Dispatch(T arg)
		{
			listeners?.Invoke(arg);
		}
	}

	public class Signal<T, U>
	{
		private Action<T, U> listeners;

		public void AddListener(Action<T, U> listener)
		{
			listeners = Listeners.Add(listeners, listener);
		}

		public void RemoveListener(Action<T, U> listener)
		{
			listeners = Listeners.Remove(listeners, listener);
		}

		public void Dispatch(T arg1, U arg2)
		{
			listeners?.Invoke(arg1, arg2);
		}
	}

	public class Signal<T, U, V>
	{
		private Action<T, U, V> listeners;

		public void AddListener(Action<T, U, V> listener)
		{
			listeners = Listeners.Add(listeners, listener);
		}

		public void RemoveListener(Action<T, U, V> listener)
		{
			listeners = Listeners.Remove(listeners, listener);
		}

		public void Dispatch(T arg1, U arg2, V arg3)
		{
			listeners?.Invoke(arg1, arg2, arg3);
		}
	}
}
