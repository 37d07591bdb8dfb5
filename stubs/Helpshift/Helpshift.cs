// Stand-in for the Helpshift support SDK: calls are logged, nothing is shown, the unread count is 0.
using System.Collections.Generic;
using UnityEngine;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		private static HelpshiftSdk instance;

		private HelpshiftSdk()
		{
		}

		public static HelpshiftSdk getInstance()
		{
			return instance ?? (instance = new HelpshiftSdk());
		}

		public void install()
		{
			Log("install");
		}

		public void showFAQs()
		{
			Log("showFAQs");
		}

		public void showConversation()
		{
			Log("showConversation");
		}

		public void setUserIdentifier(string identifier)
		{
			Log("setUserIdentifier " + identifier);
		}

		public void updateMetaData(Dictionary<string, object> metaData)
		{
			Log("updateMetaData " + string.Join(", ", metaData.Keys));
		}

		// The real SDK answers an async request later through a SendMessage callback; nothing is
		// unread here, so no callback is sent and 0 is returned.
		public int getNotificationCount(bool isAsync)
		{
			Log("getNotificationCount");
			return 0;
		}

		private static void Log(string call)
		{
			Debug.Log("[Helpshift] " + call);
		}
	}

	// Only named by a using alias in IHelpshiftService.cs.
	public static class HelpshiftDataExport
	{
	}
}
