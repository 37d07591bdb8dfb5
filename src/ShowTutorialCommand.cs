/*
 * Turns a TutorialName into the command that presents it. Most popup names share
 * TutorialPopupCommand and differ only in the TutorialPopupType passed. The two overlays have
 * their own commands, and the two boost names go through TutorialBoostUnlockCommand with a
 * BoostType. Every ExecuteAsync result is discarded, so Execute returns at once without waiting
 * for the tutorial to finish.
 */
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.foundation;

public class ShowTutorialCommand : BaseCommand
{
	#region Dependencies

	[Inject] public CommandFactory _commandFactory { private get; set; }

	#endregion

	public void Execute(TutorialName tutorialName)
	{
		// The breadcrumb is recorded before the switch, so it is written for None and for
		// unhandled names too.
		SBDebug.AddBreadcrumb("Tutorial: " + tutorialName);

		switch (tutorialName)
		{
			case TutorialName.OverlayAimHere:
				_commandFactory.Get<TutorialAimHereCommand>().ExecuteAsync();
				break;
			case TutorialName.PopupMatchThree:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.MatchThree);
				break;
			case TutorialName.PopupBubbleBounce:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.BubbleBounce);
				break;
			case TutorialName.PopupChainReaction:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.ChainReaction);
				break;
			case TutorialName.PopupGoldenHinge:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.GoldenHinge);
				break;
			case TutorialName.OverlayBubbleSwap:
				_commandFactory.Get<TutorialBubbleSwapCommand>().ExecuteAsync();
				break;
			case TutorialName.PopupCollectible:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.Collectible);
				break;
			case TutorialName.PopupCompanion:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.Companion);
				break;
			case TutorialName.PopupObjectiveBalloonBlock:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.ObjectiveBalloonBlock);
				break;
			case TutorialName.PopupObjectiveBalloonBounce:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.ObjectiveBalloonBounce);
				break;
			case TutorialName.PopupObjectiveFire:
				_commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.ObjectiveFire);
				break;
			case TutorialName.PopupRemoveHingeBoost:
				// Boost tutorials pass a BoostType rather than a popup type, and
				// TutorialBoostUnlockCommand works out the popup and the game feature from it.
				_commandFactory.Get<TutorialBoostUnlockCommand>().ExecuteAsync(BoostType.RemoveHinge);
				break;
			case TutorialName.PopupFireballBoost:
				_commandFactory.Get<TutorialBoostUnlockCommand>().ExecuteAsync(BoostType.Fireball);
				break;
			case TutorialName.None:
				// Expected, nothing to do here.
				break;
			// A name without a case above is only logged as an error: no command runs and nothing
			// is thrown.
			default:
				SBDebug.LogError("No command found for tutorial name", tutorialName.ToString());
				break;
		}
	}
}
