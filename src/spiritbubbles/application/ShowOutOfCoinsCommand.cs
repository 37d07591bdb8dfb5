/*
 * Opens the out-of-coins modal and hands it the failed spend's tracking data, which the dialog
 * later uses to build the coin-shop flow. Callers can yield the returned coroutine to wait on the
 * dialog command.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShowOutOfCoinsCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public Coroutine ExecuteAsync(SpendHardCurrencyTrackingData trackingData)
		{
			return StartCoroutine(Run(trackingData));
		}

		protected IEnumerator Run(SpendHardCurrencyTrackingData trackingData)
		{
			ShowModalDialogCommand<OutOfCoinsRoot> command =
				_commandFactory.Get<ShowModalDialogCommand<OutOfCoinsRoot>>();

			yield return command.ExecuteAsync(outOfCoinsRoot => { outOfCoinsRoot.Configure(trackingData); });
		}
	}
}
