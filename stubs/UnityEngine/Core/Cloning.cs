// Stand-in for the Unity engine (UnityEngine): Instantiate, a deep copy whose inner references point into the copy.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Cloning
	{
		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new System.ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = (Object)Serialization.NewInstance(original.GetType());
				Serialization.CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Player.s_suspend++;
			GameObject clone;
			try
			{
				clone = CloneTree(source, map);
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform))
						Serialization.CopyFields(c, pair.Value, map);
				clone.name = source.name + "(Clone)";
				if (parent != null)
					clone.transform.SetParent(parent, worldPositionStays);
				if (position.HasValue)
					clone.transform.position = position.Value;
				if (rotation.HasValue)
					clone.transform.rotation = rotation.Value;
			}
			finally
			{
				Player.s_suspend--;
			}
			Player.RefreshActivation(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var clone = new GameObject(source.name);
			clone.layer = source.layer;
			clone.tag = source.tag;
			if (!source.activeSelf)
				clone.SetActive(false);
			map[source] = clone;
			Transform from = source.transform, to = clone.transform;
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			if (from is RectTransform fromRect && to is RectTransform toRect)
			{
				toRect.sizeDelta = fromRect.sizeDelta;
				toRect.pivot = fromRect.pivot;
				toRect.anchorMin = fromRect.anchorMin;
				toRect.anchorMax = fromRect.anchorMax;
			}
			foreach (var component in source.m_Components)
			{
				if (component is Transform)
					continue;
				var copy = (Component)Serialization.NewInstance(component.GetType());
				copy.Attach(clone);
				clone.m_Components.Add(copy);
				if (component is Behaviour b && !b.enabled)
					((Behaviour)copy).enabled = false;
				map[component] = copy;
				Player.OnComponentAdded(copy);
			}
			foreach (var child in source.transform.m_Children)
			{
				var childClone = CloneTree(child.gameObject, map);
				childClone.transform.SetParent(to, false);
			}
			return clone;
		}
	}
}
