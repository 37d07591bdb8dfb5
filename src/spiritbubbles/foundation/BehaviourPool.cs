using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Keeps despawned copies of a prefab inactive and hands them out again before making new ones.
	/// </summary>
	public abstract class BaseBehaviourPool<T> : MonoBehaviour where T : Component
	{
		public T prefab;

		readonly List<T> _free = new List<T>();

		protected T SpawnInternal(Transform parent = null)
		{
			T item = null;
			while (item == null && _free.Count > 0)
			{
				item = _free[_free.Count - 1];
				_free.RemoveAt(_free.Count - 1);
			}
			if (item == null)
			{
				item = Instantiate(prefab, parent != null ? parent : transform);
			}
			else
			{
				item.transform.SetParent(parent != null ? parent : transform, false);
			}
			item.gameObject.SetActive(true);
			return item;
		}

		public void Despawn(T item)
		{
			item.gameObject.SetActive(false);
			item.transform.SetParent(transform, false);
			_free.Add(item);
		}
	}

	public class BehaviourPool<T> : BaseBehaviourPool<T> where T : Component
	{
		public T Spawn(Transform parent = null)
		{
			return SpawnInternal(parent);
		}
	}

	/// <summary>
	/// Tells each spawned item through OnSpawned, so reused items can reset themselves.
	/// </summary>
	public class NotifyingBehaviourPool<T> : BehaviourPool<T> where T : Component, INotifiablePooledBehaviour
	{
		public new T Spawn(Transform parent = null)
		{
			var item = SpawnInternal(parent);
			item.OnSpawned();
			return item;
		}
	}
}
