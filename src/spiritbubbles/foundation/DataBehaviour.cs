using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// A behaviour that shows one data object; the engines link the two.
	/// </summary>
	public class DataBehaviour<TData> : MonoBehaviour
	{
		[System.NonSerialized]
		public TData data;

		public void DestroyGameObject()
		{
			Destroy(gameObject);
		}
	}

	public class BehaviourData<TBehaviour> : IBehaviourData<TBehaviour> where TBehaviour : MonoBehaviour
	{
		public TBehaviour Behaviour { get; set; }
	}
}
