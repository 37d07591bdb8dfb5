// Stand-in for the Unity engine (UnityEngine): which fields the engine serializes, and copying them (Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

		static bool IsEngineBase(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform);
		}

		static bool IsStandIn(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		// Unity's rules: public or [SerializeField], not static, readonly, const or [NonSerialized], of a serializable type.
		// The stand-ins' own components keep all their state fields but those marked [NonSerialized].
		internal static List<FieldInfo> Fields(Type type)
		{
			if (s_fields.TryGetValue(type, out var list))
				return list;
			list = new List<FieldInfo>();
			for (var t = type; !IsEngineBase(t); t = t.BaseType)
				foreach (var f in t.GetFields(Flags))
				{
					// A compiler-generated backing field is skipped here even when marked [field:
					// SerializeField], which Unity does serialize.
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || f.IsDefined(typeof(CompilerGeneratedAttribute)))
						continue;
					if (IsStandIn(t) || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType)))
						list.Add(f);
				}
			s_fields[type] = list;
			return list;
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableElement(t.GetGenericArguments()[0]);
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsValueType && t.Namespace == "UnityEngine")
				return true;
			return !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition && t.IsSerializable
				&& !typeof(Delegate).IsAssignableFrom(t) && !(t.IsGenericType && !t.IsValueType && typeof(IEnumerable).IsAssignableFrom(t));
		}

		internal static object NewInstance(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		// Copies the serialized fields of source onto target; references found in map point at their copies.
		internal static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (var f in Fields(source.GetType()))
				f.SetValue(target, CopyValue(f.GetValue(source), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			// Null is kept as null here, whereas in Unity's copy a null field of a serializable
			// class gets a new default instance.
			if (value == null)
				return null;
			if (value is Object o)
				return map.TryGetValue(o, out var mapped) ? mapped : o;
			var type = value.GetType();
			// A struct is returned as one whole value, so any list or class object inside it is
			// shared with the source; Unity serializes a struct's fields one by one, so those get
			// copied too.
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType)
				return value;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (!IsSerializableElement(type))
				return value;
			var clone = NewInstance(type);
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
