/*
 * Contract for bubble and hinge overlay effects; each call returns the Unity Coroutine running the
 * effect, so a caller can yield until it ends.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IOverlayEffectsEngine : IBaseEngine
	{
		Coroutine FlashBubble(BubbleColor color, Vector2 position, Quaternion rotation);
		Coroutine ExplodeBubble(BubbleColor color, Vector2 position, Quaternion rotation, float delay);

		Coroutine DropHinge(Vector2 position);
	}
}
