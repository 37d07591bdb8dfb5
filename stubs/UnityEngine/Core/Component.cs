// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour with coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject m_GameObject;

		internal void Attach(GameObject go)
		{
			m_GameObject = go;
			name = go.name;
		}

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set
			{
				base.name = value;
				if (m_GameObject != null)
					m_GameObject.name = value;
			}
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed)
				return;
			DestroyWithObject(m_GameObject.activeInHierarchy);
		}

		internal virtual void DestroyWithObject(bool wasActive)
		{
			m_GameObject.m_Components.Remove(this);
			m_Destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (this is MonoBehaviour mb)
					Player.RefreshBehaviour(mb);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_Running;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// An inactive object throws a UnityException here, while Unity logs this message as an
			// error and returns null without throwing.
			if (!gameObject.activeInHierarchy)
				throw new UnityException("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
			return Coroutine.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (var c in m_Coroutines.ToArray())
				c.Stop();
		}

		internal override void DestroyWithObject(bool wasActive)
		{
			if (m_Running)
			{
				m_Running = false;
				Messages.Send(this, "OnDisable");
			}
			StopAllCoroutines();
			if (m_Awoken)
				Messages.Send(this, "OnDestroy");
			Player.s_behaviours.Remove(this);
			base.DestroyWithObject(wasActive);
		}
	}
}
