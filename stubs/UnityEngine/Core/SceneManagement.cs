// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built from the root types the host registers
// (or from a root type named like the scene); the references a scene file would set are filled with blank objects, or,
// for a ScriptableObject or [Serializable] class type, with the asset in Resources/SceneAssets/<type name>.json; a blank
// object also carries the components that Resources/SceneAssets/Companions.json lists for its type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	internal sealed class SceneData
	{
		internal readonly string name;
		internal readonly List<GameObject> roots = new List<GameObject>();

		internal SceneData(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// Only GetRootGameObjects is offered here; Unity's Scene also has name, buildIndex, isLoaded
	/// and IsValid.
	/// </summary>
	public struct Scene
	{
		readonly SceneData m_Data;

		internal Scene(SceneData data)
		{
			m_Data = data;
		}

		public GameObject[] GetRootGameObjects()
		{
			return m_Data == null ? new GameObject[0] : m_Data.roots.Where(go => go).ToArray();
		}

	}

	public static class SceneManager
	{
		internal static readonly Dictionary<string, (Type[] roots, Action<Scene> setup)> s_registry = new Dictionary<string, (Type[], Action<Scene>)>();
		internal static readonly List<SceneData> s_loaded = new List<SceneData>();
		internal static SceneData s_dontDestroyOnLoad = new SceneData("DontDestroyOnLoad");
		internal static SceneData s_active = NewScene("Untitled");
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> s_queue = new List<(string, LoadSceneMode, AsyncOperation)>();

		const int MaxFillDepth = 6;

		static SceneData NewScene(string name)
		{
			var scene = new SceneData(name);
			s_loaded.Add(scene);
			return scene;
		}

		public static int sceneCount
		{
			get { return s_loaded.Count; }
		}

		public static Scene GetSceneAt(int index)
		{
			return new Scene(s_loaded[index]);
		}

		// Like the engine, the load happens at the start of the next frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			s_queue.Add((sceneName, mode, new AsyncOperation()));
		}

		/// <summary>
		/// Unity spreads an async load over several frames and can hold it with
		/// allowSceneActivation; here it is queued like LoadScene and finishes all at once at the
		/// start of the next frame, then the coroutines waiting on it go on.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var operation = new AsyncOperation();
			s_queue.Add((sceneName, mode, operation));
			return operation;
		}

		internal static void ProcessLoads()
		{
			while (s_queue.Count > 0)
			{
				var load = s_queue[0];
				s_queue.RemoveAt(0);
				Load(load.name, load.mode);
				load.operation.Complete();
				Coroutine.ResumeWaitingOn(load.operation);
			}
		}

		internal static void Reset()
		{
			s_queue.Clear();
			s_loaded.Clear();
			s_dontDestroyOnLoad = new SceneData("DontDestroyOnLoad");
			s_active = NewScene("Untitled");
		}

		static Type[] FindRoots(string sceneName, out Action<Scene> setup)
		{
			setup = null;
			if (s_registry.TryGetValue(sceneName, out var entry))
			{
				setup = entry.setup;
				return entry.roots;
			}
			var type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.FirstOrDefault(t => t.Name == sceneName && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract);
			return type == null ? null : new[] { type };
		}

		/// <summary>
		/// Unity reads a scene's objects from its scene file; here one object is made per root
		/// type, every one after the first parented under the first, and Awake and OnEnable are
		/// held back through s_suspend until Fill and the setup callback have run, after which
		/// RefreshActivation wakes each root.
		/// </summary>
		static void Load(string sceneName, LoadSceneMode mode)
		{
			var roots = FindRoots(sceneName, out var setup);
			if (roots == null)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			if (mode == LoadSceneMode.Single)
			{
				foreach (var old in s_loaded.ToArray())
				{
					foreach (var go in old.roots.ToArray())
						go.DestroyNow();
					s_loaded.Remove(old);
				}
			}
			var scene = NewScene(sceneName);
			if (mode == LoadSceneMode.Single)
			{
				s_active = scene;
			}
			var previous = Player.s_building;
			Player.s_building = scene;
			Player.s_suspend++;
			try
			{
				var held = new List<Component>();
				GameObject first = null;
				foreach (var type in roots)
				{
					var go = new GameObject(type.Name);
					if (first == null)
						first = go;
					else
						go.transform.SetParent(first.transform, false);
					held.Add(go.AddComponent(type));
				}
				foreach (var component in held.ToArray())
					Fill(component, held, 0);
				setup?.Invoke(new Scene(scene));
			}
			finally
			{
				Player.s_suspend--;
				Player.s_building = previous;
			}
			foreach (var go in scene.roots.ToArray())
				Player.RefreshActivation(go);
		}

		// Fills each null serialized reference field with what the scene holds of that type, else a blank object named after the field.
		internal static void Fill(object owner, List<Component> held, int depth)
		{
			if (depth > MaxFillDepth)
				return;
			var ownerObject = (owner as Component)?.gameObject;
			foreach (var field in Serialization.Fields(owner.GetType()))
			{
				if (field.FieldType.IsValueType || field.GetValue(owner) != null || (!field.IsPublic && !field.IsDefined(typeof(SerializeField))))
					continue;
				object value = Blank(field.FieldType, field.Name, ownerObject, held, depth);
				if (value != null)
					field.SetValue(owner, value);
			}
		}

		static object Blank(Type type, string fieldName, GameObject owner, List<Component> held, int depth)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (type.IsAbstract || type.IsInterface)
				return null;
			var heldComponent = held.FirstOrDefault(type.IsInstanceOfType);
			if (heldComponent != null)
				return heldComponent;
			bool prefab = fieldName.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = prefab ? GameObject.CreatePrefabAsset(fieldName) : new GameObject(fieldName);
				if (!prefab && owner != null)
					go.transform.SetParent(owner.transform, false);
				if (type == typeof(GameObject))
					return go;
				foreach (var companion in AssetFiles.Companions(type))
					Fill(go.GetComponent(companion) ?? go.AddComponent(companion), held, depth + 1);
				var component = go.AddComponent(type);
				Fill(component, held, depth + 1);
				return component;
			}
			var sceneAsset = AssetFiles.LoadSceneAsset(type);
			if (sceneAsset != null)
				return sceneAsset;
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				var asset = ScriptableObject.CreateInstance(type);
				asset.name = fieldName;
				Fill(asset, held, depth + 1);
				return asset;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				var asset = (Object)Serialization.NewInstance(type);
				asset.name = fieldName;
				return asset;
			}
			if (!Serialization.IsSerializable(type))
				return null;
			var instance = Serialization.NewInstance(type);
			Fill(instance, held, depth + 1);
			return instance;
		}
	}
}
