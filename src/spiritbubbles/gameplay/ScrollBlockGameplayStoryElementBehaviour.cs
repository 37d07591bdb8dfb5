/*
 * A story element with no animation: activation and deactivation only toggle its object and finish
 * at once, and the config transform is applied as given.
 */
using System.Collections;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class ScrollBlockGameplayStoryElementBehaviour : GameplayStoryElementBehaviour
	{
		public override void ApplyTransformConfig(TransformConfig transformConfig)
		{
			transformConfig.ApplyTo(transform);
		}

		public override IEnumerator ActivateRoutine()
		{
			gameObject.SetActive(true);

			yield break;
		}

		public override IEnumerator DeactivateRoutine()
		{
			gameObject.SetActive(false);

			yield break;
		}
	}
}
