/*
 * Contract for a fireball launched from a position and angle. It signals each grid node and
 * lifting balloon it touches, where it explodes, and when the explosion ends.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IFireballProjectileEngine : IBaseEngine
	{
		void LaunchFireball(Vector2 startPosition, float angle);

		Signal<Vector2> FireballIsExploding { get; }
		Signal FireballHasExploded { get; }
		Signal<GridNodeData> FireballTouchedGridNode { get; }
		Signal<LiftingBalloonData> FireballTouchedLiftingBalloon { get; }
	}
}
