// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityAction, the listener lists behind UI callbacks.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	// The listeners added from code are runtime state: not serialized, so an Instantiate'd copy starts without them.
	[Serializable]
	public class UnityEvent
	{
		[NonSerialized]
		List<UnityAction> m_Calls;

		public void AddListener(UnityAction call)
		{
			(m_Calls ??= new List<UnityAction>()).Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			m_Calls?.RemoveAll(c => c.Equals(call));
		}

		public void Invoke()
		{
			if (m_Calls == null)
				return;
			foreach (var call in m_Calls.ToArray())
				call();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0>
	{
		[NonSerialized]
		List<UnityAction<T0>> m_Calls;

		public void AddListener(UnityAction<T0> call)
		{
			(m_Calls ??= new List<UnityAction<T0>>()).Add(call);
		}

		public void Invoke(T0 arg0)
		{
			if (m_Calls == null)
				return;
			foreach (var call in m_Calls.ToArray())
				call(arg0);
		}
	}
}
