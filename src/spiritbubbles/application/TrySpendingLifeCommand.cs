/*
 * Consumes one life before gameplay if possible and reports the outcome in WasSuccessful. A debug
 * option skips life use entirely. With no lives left it plays the out-of-lives sound and waits on
 * the lives shop, using the tier path as the tracking location.
 */
using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.audio;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
	public class TrySpendingLifeCommand : BaseAsyncCommand
	{
		public bool WasSuccessful { get; private set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public ApplicationSignals _applicationSignals { private get; set; }

		public Coroutine ExecuteAsync(GameplayStartParameters dataForTracking)
		{
			return StartCoroutine(Run(dataForTracking));
		}

		private IEnumerator Run(GameplayStartParameters dataForTracking)
		{
			if (DebugOptions.Instance.dontUseLives)
			{
				WasSuccessful = true;
			}
			else if (_userDataModel.inventory.livesModel.lives > 0)
			{
				_commandFactory.Get<UseLiveCommand>().Execute(DateTime.UtcNow);

				WasSuccessful = true;
			}
			else
			{
				_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.OUT_OF_LIVES, true);
				yield return _commandFactory.Get<ShowLivesShopCommand>().ExecuteAsync(dataForTracking.tierPath.ToString());
				// Set false after the shop closes even if lives were bought there, so the caller
				// has to try again to start.
				WasSuccessful = false;
			}
		}
	}
}
