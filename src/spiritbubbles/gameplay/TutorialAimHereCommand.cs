/*
 * Shows the aim-here tutorial as a modal dialog and, because it yields on that command, finishes
 * only when the dialog command's coroutine ends.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class TutorialAimHereCommand : AsyncCommand
	{
		#region Dependencies

		[Inject] public CommandFactory _commandFactory {	private get; set; }
		
		#endregion
		
		protected override IEnumerator Run()
		{
			yield return _commandFactory.Get<ShowModalDialogCommand<GameplayTutorialAimHereRoot>>().ExecuteAsync();
		}
	}
}
