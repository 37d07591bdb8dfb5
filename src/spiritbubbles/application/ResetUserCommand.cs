/*
 * In CI builds, wipes local user data, clears the flag recorded when user progress was created,
 * calls Authentication.Logout and resets the application. Outside SPIRIT_BUBBLES_CI builds, calls
 * to CI_Execute are removed.
 */
using static Alsanor.Services.SBS;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ResetUserCommand: BaseCommand
	{
		[Inject] public UserDataModel _userDataModel { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public LocalUserDataService _localUserDataService { private get; set; }

		[System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
		public void CI_Execute()
		{
			_localUserDataService.CI_Reset();
			CreateNewUserProgressCommand.CI_ResetWasEverCreatedFlag();
			Authentication.Logout();
			ApplicationController.Reset();
		}
	}
}
