/*
 * Loads the GameplayUIRoot scene additively and finishes only when that load completes.
 */
using System.Collections;

using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class LoadGameplayUICommand : AsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		protected override IEnumerator Run ()
		{
			yield return _commandFactory.Get<LoadSceneAdditiveCommand<GameplayUIRoot>>().ExecuteAsync();
		}
	}
}
