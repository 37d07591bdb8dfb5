// Stand-in for the Unity engine (UnityEngine): the base object with Unity's null semantics, Destroy, Instantiate and Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;

		int m_InstanceId = ++s_nextId;
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		string m_Name;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public int GetInstanceID()
		{
			return m_InstanceId;
		}

		public override string ToString()
		{
			return m_Name + " (" + GetType().Name + ")";
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || (other == null && m_Destroyed);
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		// Destroys at the end of the frame (Player.EndOfFrame), or after t seconds of scaled time.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (IsNull(obj) || obj.m_DestroyPending)
				return;
			if (obj is Transform)
				throw new UnityException("Destroying the transform component is not permitted; destroy the GameObject instead");
			if (t > 0f)
			{
				Player.DestroyLater(obj, t);
				return;
			}
			obj.m_DestroyPending = true;
			Player.s_pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			m_Destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null)
				return;
			// Here a child's whole root moves into the DontDestroyOnLoad scene, while Unity warns
			// that this works only for root objects and leaves a child where it is.
			go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.s_dontDestroyOnLoad);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in GameObject.s_all.ToArray())
			{
				if (!go.activeInHierarchy || go.m_Destroyed)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (var c in go.m_Components)
					if (type.IsInstanceOfType(c) && !c.m_Destroyed && (!(c is Behaviour b) || b.enabled))
						found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// Only these two overloads exist here; Unity also takes a position and rotation, or a flag
		/// to keep world space under the parent.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloning.Instantiate(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloning.Instantiate(original, parent, false, null, null);
		}
	}
}
