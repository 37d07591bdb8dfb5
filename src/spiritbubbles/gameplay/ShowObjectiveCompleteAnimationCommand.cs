/*
 * Loads the ceremonial scene additively and shows the objective-complete message after 0.5 s, then
 * starts the ceremonial 1 s later. It runs the fireworks and hides the message only after they and
 * their falling bubbles and shards have finished.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class ShowObjectiveCompleteAnimationCommand : AsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		protected override IEnumerator Run()
		{
			yield return _commandFactory.Get<LoadSceneAdditiveCommand<CeremonialYouWonRoot>>().ExecuteAsync(null);

			var ceremonialYouWonRoot = SceneRoot.GetInstance<CeremonialYouWonRoot>();
			yield return new WaitForSeconds(0.5f);
			ceremonialYouWonRoot.ShowObjectiveComplete();
			yield return new WaitForSeconds(1.0f);
			ceremonialYouWonRoot.PlayCeremonial();

			yield return _commandFactory.Get<FireworksCommand>().ExecuteAsync();

			ceremonialYouWonRoot.HideObjectiveComplete();
		}
	}
}
