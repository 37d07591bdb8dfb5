/*
 * Wraps the base pool's spawn and records itself on each spawned effect, so the effect's CleanUp
 * returns it here.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class OverlayEffectsPool : BaseBehaviourPool<BaseOverlayEffectBehaviour>
	{
		public BaseOverlayEffectBehaviour Spawn(Transform parent = null)
		{
			var behaviour = SpawnInternal(parent);
			behaviour.originatingPool = this;
			return behaviour;
		}
	}
}
