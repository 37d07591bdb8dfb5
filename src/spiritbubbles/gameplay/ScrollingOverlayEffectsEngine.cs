/*
 * Spawns the objective collectible and golden hinge effects under this engine and starts them at a
 * world position. Each flies to objectiveTarget's local position as a coroutine on this engine
 * that callers can yield on.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ScrollingOverlayEffectsEngine : BaseEngine, IScrollingOverlayEffectsEngine
	{
		public Transform objectiveTarget;

		[Header("Prefab pools")]
		public OverlayEffectsPool objectiveCollectiblePool;
		public OverlayEffectsPool goldenHingePool;

		public Coroutine PlayObjectiveCollectibleEffect(Vector2 startPosition, Quaternion startRotation)
		{
			var behaviour = (ObjectiveCollectibleEffectBehaviour) objectiveCollectiblePool.Spawn(transform);
			behaviour.transform.position = startPosition;
			behaviour.transform.rotation = startRotation;

			// The target is objectiveTarget's localPosition, which the effect treats as local to
			// its own parent, this engine's transform.
			return StartCoroutine(behaviour.PlayAnimation(objectiveTarget.localPosition));
		}

		public Coroutine PlayGoldenHingeEffect(Vector2 startPosition)
		{
			var behaviour = (GoldenHingeEffectBehaviour) goldenHingePool.Spawn(transform);
			behaviour.transform.position = startPosition;

			return StartCoroutine(behaviour.PlayAnimation(objectiveTarget.localPosition));
		}
	}
}
