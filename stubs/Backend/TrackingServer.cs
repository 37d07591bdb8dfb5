// Stand-in for the maker's tracking backend (the hosts in Alsanor.Tracking.Constants.HostId and SbsEnvironment.TRACKING_HOST): every call it receives is appended, one JSON line each, to tracking.log in the data folder.
using System.IO;
using UnityEngine;

namespace Alsanor.Backend
{
	public static class TrackingServer
	{
		public static string LogPath
		{
			get { return Path.Combine(Application.persistentDataPath, "tracking.log"); }
		}

		public static void Receive(string callJson)
		{
			File.AppendAllText(LogPath, callJson + "\n");
		}
	}
}
