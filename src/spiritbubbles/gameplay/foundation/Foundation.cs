using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.foundation
{
	// The gameplay files that name these through `foundation.` mean the shared foundation types.
	public abstract class BaseEngine : alsanor.spiritbubbles.foundation.BaseEngine
	{
	}

	public class BehaviourPool<T> : alsanor.spiritbubbles.foundation.BehaviourPool<T> where T : Component
	{
	}

	public class BehaviourData<T> : alsanor.spiritbubbles.foundation.BehaviourData<T> where T : MonoBehaviour
	{
	}
}
