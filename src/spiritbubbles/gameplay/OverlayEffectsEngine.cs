/*
 * Spawns pooled overlay effects under this engine's transform and places them in world space. Each
 * animation runs as a coroutine on this engine, and the Coroutine is returned so callers can yield
 * until it ends.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class OverlayEffectsEngine : BaseEngine, IOverlayEffectsEngine
	{
		[Header("Prefab pools")]
		public OverlayEffectsPool bubbleFlashPool;
		public OverlayEffectsPool bubbleExplosionPool;
		public OverlayEffectsPool droppingHingePool;

		public Coroutine FlashBubble(BubbleColor color, Vector2 position, Quaternion rotation)
		{
			var behaviour = (BubbleFlashEffectBehaviour) bubbleFlashPool.Spawn(transform);
			behaviour.transform.position = position;
			behaviour.transform.rotation = rotation;

			return StartCoroutine(behaviour.PlayAnimation(color));
		}

		public Coroutine ExplodeBubble(BubbleColor color, Vector2 position, Quaternion rotation, float delay)
		{
			// The cast needs the pool's prefab to carry a BubbleExplosionEffectBehaviour. The
			// returned coroutine ends once the delay has passed, because the explosion itself runs
			// as a separate coroutine on the effect.
			var behaviour = (BubbleExplosionEffectBehaviour) bubbleExplosionPool.Spawn(transform);
			behaviour.transform.position = position;
			behaviour.transform.rotation = rotation;

			return StartCoroutine(behaviour.ShowDelayedExplosion(color, delay));
		}

		public Coroutine DropHinge(Vector2 position)
		{
			var behaviour = (DroppingHingeEffectBehaviour) droppingHingePool.Spawn(transform);
			behaviour.transform.position = position;

			return StartCoroutine(behaviour.ShowEffect());
		}
	}
}
