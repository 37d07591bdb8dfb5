/*
 * Moves the city view to a building node as a coroutine while user input is locked.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {

	public class FocusOnBuildingNodeCommand : BaseAsyncCommand {

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		[Inject]
		public ICityEngine _cityEngine { private get; set; }

		public FocusOnBuildingNodeCommand() {
		}

		public Coroutine ExecuteAsync (city.NodePath nodePath, float duration = 0.0f)
		{
			return StartCoroutine (FocusOnBuildingRoutine (nodePath, duration));
		}

		private IEnumerator FocusOnBuildingRoutine(city.NodePath nodePath, float duration) {
			// An invalid path makes the routine end at once without locking input or moving the
			// view.
			if (nodePath.IsValid()) {
				BlockInputToken blockToken = _blockInputEngine.LockInput("FocusOnBuildingNodeCommand " + nodePath.ToString());

				// Input stays locked until the engine's focus routine finishes, then the same
				// token is released.
				yield return _cityEngine.FocusOnBuildingNode(nodePath, duration);
					
				_blockInputEngine.UnlockInput(blockToken);
			}
		}
	}
}
