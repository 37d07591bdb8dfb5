/*
 * Opens the lives shop modal and passes the tracking location to it through Configure in the
 * dialog setup callback; the coroutine ends when the modal command's does.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShowLivesShopCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public Coroutine ExecuteAsync(string locationForTracking)
		{
			return StartCoroutine(Run(locationForTracking));
		}

		private IEnumerator Run(string locationForTracking)
		{
			yield return
				_commandFactory.Get<ShowModalDialogCommand<ShopLivesRoot>>().ExecuteAsync(root =>
				                                                                          { root.Configure(locationForTracking); });
		}
	}
}
