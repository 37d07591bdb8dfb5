/*
 * Contract for collectible and golden-hinge effects started from a position, each returning the
 * Coroutine that runs it.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IScrollingOverlayEffectsEngine : IBaseEngine
	{
		Coroutine PlayObjectiveCollectibleEffect(Vector2 startPosition, Quaternion startRotation);
		Coroutine PlayGoldenHingeEffect(Vector2 startPosition);
	}
}
