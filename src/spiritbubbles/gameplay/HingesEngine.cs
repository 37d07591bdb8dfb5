/*
 * Spawns and despawns hinge behaviours from the pool that matches each hinge's type. Create puts a
 * new hinge on its connected bubble's position, connects them and attaches the behaviour to the
 * data. The bubble's behaviour must already be attached to its data. Destroy disconnects each
 * hinge before returning it to its pool.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class HingesEngine : foundation.BaseEngine, IHingesEngine
	{
		public HingesPool hingesPool = null;
		public HingesPool goldenHingesPool = null;
		public BubblesEngine bubblesEngine = null;

		void IHingesEngine.Create(HingeData hinge)
		{
			// Spawned instances are parented under this engine's transform.
			var hingeBehaviour = PoolForHingeType(hinge.hingeType).Spawn(transform);
			var bubbleBehaviour = GetBehaviourFromData<BubbleBehaviour>(hinge.connectedBubble);
			hingeBehaviour.transform.position = bubbleBehaviour.transform.position;
			hingeBehaviour.ConnectBubble(bubbleBehaviour);
			AttachBehaviourToData(hinge, hingeBehaviour);
		}

		void IHingesEngine.Destroy(System.Collections.Generic.List<HingeData> hinges)
		{
			for (int i = 0; i < hinges.Count; i++)
			{
				DestroyHinge(hinges[i]);
			}
		}

		void IHingesEngine.Destroy(HingeData hinge)
		{
			DestroyHinge(hinge);
		}

		/// <summary>
		/// Works only after Create has attached a behaviour to this data.
		/// </summary>
		public Vector2 GetHingePosition(HingeData hingeData)
		{
			return GetBehaviourFromData<HingeBehaviour>(hingeData).transform.position;
		}

		protected void Awake()
		{
		}

		/// <summary>
		/// Only Normal and Golden hinges are supported; any other type throws. A new type needs
		/// its own pool field and branch here.
		/// </summary>
		private HingesPool PoolForHingeType(config.HingeType hingeType)
		{
			HingesPool selectedPool = null;
			if (hingeType == config.HingeType.Normal)
			{
				selectedPool = hingesPool;
			}
			else if (hingeType == config.HingeType.Golden)
			{
				selectedPool = goldenHingesPool;
			}
			else
			{
				throw new UnityException("Unsupported hinge type: " + hingeType);
			}
			return selectedPool;
		}

		private void DestroyHinge(HingeData hinge)
		{
			// Destroy picks the pool through the same type lookup as Create, so hingeType must not
			// change in between, or the instance goes back to the other pool.
			var hingeBehaviour = GetBehaviourFromData<HingeBehaviour>(hinge);
			hingeBehaviour.Disconnect();
			PoolForHingeType(hinge.hingeType).Despawn(hingeBehaviour);
		}
	}
}
