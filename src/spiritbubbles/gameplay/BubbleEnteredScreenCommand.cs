/*
 * Marks a bubble as visible and flags the gameplay state as changed; BubblesController runs it
 * between the begin and end state-change commands.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class BubbleEnteredScreenCommand : BaseCommand
	{
		// ---------------------------------------------------
		// Injects
		// ---------------------------------------------------
		
		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		
		// ---------------------------------------------------
		// Execute
		// ---------------------------------------------------
		
		public void Execute( BubbleData bubble )
		{
			bubble.isOnScreen = true;
			_gameplayStateModel.isDirty = true;
		}
	}
}
