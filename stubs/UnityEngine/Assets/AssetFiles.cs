// Stand-in for the Unity engine (UnityEngine): reading assets from files, for Resources and asset bundles.
// Convention: a *.json (or *.asset.json) ScriptableObject names its class in a top-level "$type" (simple or full name), else the class named like the file, else the type asked for if concrete; other files are TextAssets, *.png Sprites.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class AssetFiles
	{
		static readonly Dictionary<(string, Type), Type> s_types = new Dictionary<(string, Type), Type>();
		static readonly Dictionary<Type, Object> s_sceneAssets = new Dictionary<Type, Object>();
		static int s_assemblyCount;
		static readonly JsonDocumentOptions s_json = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		// Hidden files (.gitkeep) and Unity's .meta files are not assets.
		internal static bool IsAssetFile(string file)
		{
			string name = Path.GetFileName(file);
			return !name.StartsWith(".") && !name.EndsWith(".meta", StringComparison.OrdinalIgnoreCase);
		}

		// The asset's name: the file name without ".json", ".asset.json" or other extension.
		static string AssetName(string file)
		{
			string name = Path.GetFileName(file);
			if (name.EndsWith(".asset.json", StringComparison.OrdinalIgnoreCase))
				return name.Substring(0, name.Length - ".asset.json".Length);
			return Path.GetFileNameWithoutExtension(name);
		}

		// The asset in file that fits type wanted, or null when the file holds none.
		internal static Object Load(string file, Type wanted)
		{
			string name = AssetName(file);
			string extension = Path.GetExtension(file).ToLowerInvariant();
			if (extension == ".png" || extension == ".jpg")
			{
				if (!wanted.IsAssignableFrom(typeof(Sprite)))
					return null;
				var sprite = new Sprite { name = name };
				var bytes = new byte[24];
				using (var stream = File.OpenRead(file))
					stream.ReadAtLeast(bytes, bytes.Length, false);
				// A PNG's size is in its header (IHDR width and height, big-endian).
				if (extension == ".png" && bytes[1] == (byte)'P')
					sprite.m_Rect = new Rect(0f, 0f, BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
				return sprite;
			}
			if (extension == ".json" && (typeof(ScriptableObject).IsAssignableFrom(wanted) || wanted.IsAssignableFrom(typeof(ScriptableObject))))
			{
				try
				{
					using var document = JsonDocument.Parse(File.ReadAllText(file), s_json);
					var type = AssetType(document.RootElement, name, wanted);
					if (type != null && wanted.IsAssignableFrom(type))
						return NewScriptableObject(type, name, document.RootElement, "");
				}
				catch (Exception e) when (e is FormatException || e is JsonException)
				{
					throw new UnityException("Could not read " + file + ": " + e.Message, e);
				}
			}
			if (!wanted.IsAssignableFrom(typeof(TextAsset)))
				return null;
			return new TextAsset { name = name, m_Bytes = File.ReadAllBytes(file) };
		}

		static Type AssetType(JsonElement root, string name, Type wanted)
		{
			if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("$type", out var named) && named.ValueKind == JsonValueKind.String)
				return FindType(named.GetString(), typeof(ScriptableObject)) ?? throw new FormatException("no ScriptableObject class is named " + named.GetString());
			var type = name.Length > 0 ? FindType(name, typeof(ScriptableObject)) : null;
			if (type != null)
				return type;
			return typeof(ScriptableObject).IsAssignableFrom(wanted) && !wanted.IsAbstract ? wanted : null;
		}

		// A concrete class of the loaded assemblies deriving from baseType, by simple or full name (looked up again when more are loaded).
		static Type FindType(string name, Type baseType)
		{
			var assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (assemblies.Length != s_assemblyCount)
			{
				s_types.Clear();
				s_assemblyCount = assemblies.Length;
			}
			if (s_types.TryGetValue((name, baseType), out var found))
				return found;
			found = assemblies
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.FirstOrDefault(t => (t.FullName == name || t.Name == name) && baseType.IsAssignableFrom(t) && !t.IsAbstract);
			s_types[(name, baseType)] = found;
			return found;
		}

		static ScriptableObject NewScriptableObject(Type type, string name, JsonElement json, string where)
		{
			var asset = ScriptableObject.CreateInstance(type);
			asset.name = name;
			Fill(asset, json, where);
			return asset;
		}

		// Unity's rules: each serialized field takes the property of its name; missing ones keep their defaults, others are ignored.
		static void Fill(object target, JsonElement json, string where)
		{
			if (json.ValueKind != JsonValueKind.Object)
				throw new FormatException((where == "" ? "the root" : where) + " should be a JSON object");
			foreach (var field in Serialization.Fields(target.GetType()))
				if (json.TryGetProperty(field.Name, out var value))
				{
					string path = where == "" ? field.Name : where + "." + field.Name;
					field.SetValue(target, Read(value, field.FieldType, field.GetValue(target), path));
				}
		}

		static object Read(JsonElement json, Type type, object current, string where)
		{
			var kind = json.ValueKind;
			if (kind == JsonValueKind.Null)
				return type.IsValueType ? current : null;
			if (type == typeof(string) && (kind == JsonValueKind.Object || kind == JsonValueKind.Array))
				throw new FormatException(where + ": " + json.GetRawText() + " is no String");
			if (type == typeof(string))
				return kind == JsonValueKind.String ? json.GetString() : json.GetRawText();
			try
			{
				if (type == typeof(bool))
					return kind == JsonValueKind.String ? bool.Parse(json.GetString()) : kind == JsonValueKind.Number ? json.GetDouble() != 0 : json.GetBoolean();
				if (type.IsEnum)
					return kind == JsonValueKind.String ? Enum.Parse(type, json.GetString(), true) : Enum.ToObject(type, json.GetInt64());
				if (type == typeof(char))
					return json.GetString()[0];
				if (type.IsPrimitive)
				{
					if (kind != JsonValueKind.Number && kind != JsonValueKind.String)
						throw new FormatException("not a number");
					string text = kind == JsonValueKind.String ? json.GetString() : json.GetRawText();
					if (type == typeof(float) || type == typeof(double))
						return Convert.ChangeType(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
					decimal number = decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
					if (decimal.Truncate(number) != number)
						throw new FormatException("not a whole number");
					return Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
				}
			}
			catch (Exception e) when (e is FormatException || e is InvalidOperationException || e is OverflowException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				throw new FormatException(where + ": " + json.GetRawText() + " is no " + type.Name + " (" + e.Message + ")");
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				if (kind != JsonValueKind.Array)
					throw new FormatException(where + " should be a JSON array");
				var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = json.EnumerateArray().Select((item, i) => Read(item, elementType, null, where + "[" + i + "]")).ToList();
				if (type.IsArray)
				{
					var array = Array.CreateInstance(elementType, items.Count);
					for (int i = 0; i < items.Count; i++)
						array.SetValue(items[i], i);
					return array;
				}
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in items)
					list.Add(item);
				return list;
			}
			if (typeof(Object).IsAssignableFrom(type))
				return Reference(json, type, where);
			if (!Serialization.IsSerializable(type))
				return current;
			var instance = current ?? Serialization.NewInstance(type);
			Fill(instance, json, where);
			return instance;
		}

		// What a scene file gives a field of this ScriptableObject or [Serializable] class type: Resources/SceneAssets/<type name>.json
		// when it exists (one shared asset of a ScriptableObject type), else null.
		internal static object LoadSceneAsset(Type type)
		{
			if (s_sceneAssets.TryGetValue(type, out var cached))
				return cached;
			string file = Path.Combine(Application.dataPath, "Resources", "SceneAssets", type.Name + ".json");
			if (!File.Exists(file))
				return null;
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return s_sceneAssets[type] = Load(file, type);
			using var document = JsonDocument.Parse(File.ReadAllText(file), s_json);
			var instance = Serialization.NewInstance(type);
			Fill(instance, document.RootElement, type.Name);
			return instance;
		}

		internal static void Reset()
		{
			s_sceneAssets.Clear();
			s_companions = null;
		}

		static Dictionary<string, string[]> s_companions;

		// The components that a scene or prefab object holding a component of this type carries beside it, as
		// Resources/SceneAssets/Companions.json lists them by type name.
		internal static IEnumerable<Type> Companions(Type type)
		{
			if (s_companions == null)
			{
				s_companions = new Dictionary<string, string[]>();
				string file = Path.Combine(Application.dataPath, "Resources", "SceneAssets", "Companions.json");
				if (File.Exists(file))
				{
					using var document = JsonDocument.Parse(File.ReadAllText(file), s_json);
					foreach (var entry in document.RootElement.EnumerateObject())
						s_companions[entry.Name] = entry.Value.EnumerateArray().Select(e => e.GetString()).ToArray();
				}
			}
			if (!s_companions.TryGetValue(type.Name, out var names))
				return Enumerable.Empty<Type>();
			return names.Select(name => FindType(name, typeof(Component)) ?? throw new UnityException("Companions.json: no component type " + name));
		}

		// A reference to another asset: a ScriptableObject written inline, or a blank placeholder named by a string.
		static Object Reference(JsonElement json, Type type, string where)
		{
			if (json.ValueKind == JsonValueKind.Object && typeof(ScriptableObject).IsAssignableFrom(type))
			{
				string name = json.TryGetProperty("name", out var named) && named.ValueKind == JsonValueKind.String ? named.GetString() : where;
				var concrete = AssetType(json, "", type) ?? throw new FormatException(where + ": give the \"$type\" of this " + type.Name);
				return NewScriptableObject(concrete, name, json, where);
			}
			if (json.ValueKind != JsonValueKind.String)
				throw new FormatException(where + ": a reference to a " + type.Name + " is a name (a string)");
			string placeholder = json.GetString();
			// A prefab named like a component type holds that component, its references filled as a scene's are.
			var held = type == typeof(GameObject) ? FindType(placeholder, typeof(Component)) : type;
			if (held == null)
				return GameObject.CreatePrefabAsset(placeholder);
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
			{
				if (held.IsAbstract)
					return null;
				var prefab = GameObject.CreatePrefabAsset(placeholder);
				foreach (var companion in Companions(held))
					prefab.AddComponent(companion);
				var component = prefab.AddComponent(held);
				SceneManagement.SceneManager.Fill(component, new List<Component>(), 0);
				return type == typeof(GameObject) ? component.gameObject : component;
			}
			if (type.IsAbstract || type == typeof(Object))
				return null;
			var asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Serialization.NewInstance(type);
			asset.name = placeholder;
			return asset;
		}
	}
}
