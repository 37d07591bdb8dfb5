/*
 * Gives scene engines static helpers that link a behaviour and its data object both ways, read the
 * link from the data side, and undo it.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
	public interface IBaseEngine
	{
	}

	/// <summary>
	/// Base of the scene engines; it defines no Unity messages, so engines keep their own.
	/// </summary>
	public abstract class BaseEngine : MonoBehaviour, IBaseEngine
	{
		protected static void AttachBehaviourToData<TBehaviour, TData>(TData data, TBehaviour behaviour)
			where TBehaviour : DataBehaviour<TData>
			where TData : IBehaviourData<TBehaviour>
		{
			// Both sides are set, so the behaviour reaches its data and the data reaches its
			// behaviour.
			data.Behaviour = behaviour;
			behaviour.data = data;
		}

		protected static TBehaviour GetBehaviourFromData<TBehaviour>(IBehaviourData<TBehaviour> data) where TBehaviour : MonoBehaviour
		{
			return data.Behaviour;
		}

		protected static TBehaviour DetachDataBehaviour<TData, TBehaviour>(TData data)
			where TBehaviour : DataBehaviour<TData>
			where TData : IBehaviourData<TBehaviour>
		{
			var behaviour = data.Behaviour;
			// The data side is cleared even when no behaviour was linked; the caller then gets
			// null back.
			data.Behaviour = null;
			if (behaviour != null)
			{
				behaviour.data = default(TData);
			}
			return behaviour;
		}
	}
}
