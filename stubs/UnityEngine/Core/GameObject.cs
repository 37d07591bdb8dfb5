// Stand-in for the Unity engine (UnityEngine): GameObject with its components, activation and scene membership.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_all = new List<GameObject>();

		internal readonly List<Component> m_Components = new List<Component>();
		internal SceneData m_Scene;
		internal bool m_IsPrefabAsset;
		bool m_ActiveSelf = true;
		Transform m_Transform;

		public int layer;
		/// <summary>
		/// Any string can be stored and compared here, while Unity throws when a tag that is not
		/// defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Every object gets a RectTransform here, so transform is a RectTransform even for
			// non-UI objects; Unity gives a plain Transform unless a RectTransform is added.
			m_Transform = new RectTransform();
			m_Transform.Attach(this);
			m_Components.Add(m_Transform);
			m_Scene = Player.s_building ?? SceneManager.s_active;
			m_Scene.roots.Add(this);
			s_all.Add(this);
			foreach (var type in components)
				AddComponent(type);
		}

		// An object that stands for a prefab asset: in no scene, never awake, cloned by Instantiate.
		internal static GameObject CreatePrefabAsset(string name)
		{
			var go = new GameObject(name);
			go.m_Scene.roots.Remove(go);
			go.m_Scene = null;
			go.m_IsPrefabAsset = true;
			return go;
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_IsPrefabAsset || m_Destroyed)
					return false;
				var parent = m_Transform.parent;
				return parent == null ? !transform.root.gameObject.m_IsPrefabAsset : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			Player.RefreshActivation(this);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		internal void MoveToScene(SceneData scene)
		{
			m_Scene?.roots.Remove(this);
			m_Scene = scene;
			if (scene != null && !scene.roots.Contains(this))
				scene.roots.Add(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform))
				return m_Transform;
			var component = (Component)Activator.CreateInstance(type, true);
			component.Attach(this);
			m_Components.Add(component);
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			Player.OnComponentAdded(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			return m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var result = new List<T>();
			Collect(this, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			result.AddRange(go.GetComponents<T>());
			foreach (var child in go.transform.m_Children.ToArray())
				Collect(child.gameObject, includeInactive, result);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		/// <summary>
		/// With no component that has the method, nothing happens here; Unity's default
		/// SendMessageOptions.RequireReceiver logs an error instead.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in m_Components.ToArray())
				if (c is MonoBehaviour mb)
					Messages.Send(mb, methodName, value);
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed)
				return;
			bool wasActive = activeInHierarchy;
			foreach (var child in transform.m_Children.ToArray())
				child.gameObject.DestroyNow();
			foreach (var c in m_Components.ToArray())
				if (c != m_Transform)
					c.DestroyWithObject(wasActive);
			transform.SetParent(null, false);
			m_Scene?.roots.Remove(this);
			s_all.Remove(this);
			m_Transform.m_Destroyed = true;
			m_Destroyed = true;
		}
	}
}
