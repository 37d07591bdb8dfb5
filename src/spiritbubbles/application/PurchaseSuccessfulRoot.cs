/*
 * Confirmation modal for a successful coin purchase that closes itself. It extends the base
 * opening animation with a sequence that plays the purchase sound at its start and dismisses the
 * dialog 1.5 seconds later.
 */
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.audio;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class PurchaseSuccessfulRoot : AnimatedModalSceneRoot
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		protected override Sequence CreateOpenSequence()
		{
			Sequence openSequence = base.CreateOpenSequence();

			var inPlaySequence = DOTween.Sequence();
			inPlaySequence.InsertCallback(0, () =>
			                                 {
				                                 _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.PURCHASE_COINS, true);
			                                 });
			inPlaySequence.InsertCallback(1.5f, () =>
			                                    {
				                                    Dismiss();
			                                    });

			// Appended, so the sound and the 1.5 s timer begin only after the base opening
			// animation has run.
			openSequence.Append(inPlaySequence);

			return openSequence;
		}
	}
}
