/*
 * Moves the city view to a level node as a coroutine, locking user input for the duration of the
 * move.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {

	public class FocusOnLevelNodeCommand : BaseAsyncCommand {

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		[Inject]
		public ICityEngine _cityEngine { private get; set; }

		public FocusOnLevelNodeCommand() {
		}

		public Coroutine ExecuteAsync (city.NodePath nodePath, float duration = 0.0f)
		{
			return StartCoroutine (FocusOnNodeRoutine (nodePath, duration));
		}

		private IEnumerator FocusOnNodeRoutine(city.NodePath nodePath, float duration) {
			// Invalid paths are ignored: no lock is taken and nothing moves.
			if (nodePath.IsValid()) {
				BlockInputToken blockToken = _blockInputEngine.LockInput("FocusOnLevelNodeCommand " + nodePath.ToString());

				// Unlocking waits for the focus to complete and uses the token from LockInput.
				yield return _cityEngine.FocusOnLevelNode(nodePath, duration);
					
				_blockInputEngine.UnlockInput(blockToken);
			}
		}
	}
}
