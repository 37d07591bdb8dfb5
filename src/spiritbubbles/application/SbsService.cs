using System;
using Alsanor.Services;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// The game's way into SBS sign-in. A failed sign-in is logged and the game plays on unsigned;
	/// the next city load tries again.
	/// </summary>
	public static class SbsService
	{
		public static void AuthenticateSBS()
		{
			if (IsAuthenticated()) return;

			try
			{
				SBS.Authentication.Login();
				SBDebug.AddBreadcrumb("SBS signed in as " + SBS.Authentication.GetUserContext().user_id);
			}
			catch (Exception e)
			{
				SBDebug.LogWarning("SBS sign-in failed", e.Message);
			}
		}

		public static bool IsAuthenticated()
		{
			return SBS.Authentication.IsLoggedIn();
		}
	}
}
