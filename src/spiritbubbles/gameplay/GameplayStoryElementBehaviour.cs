/*
 * Base for story elements the engine creates: it applies the configured transform once, then runs
 * the activate and deactivate routines as coroutines.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public abstract class GameplayStoryElementBehaviour : DataBehaviour<GameplayStoryElementData>
	{
		public abstract void ApplyTransformConfig(TransformConfig transformConfig);
		public abstract IEnumerator ActivateRoutine();
		public abstract IEnumerator DeactivateRoutine();
	}
}
