// Stand-in for the maker's backend server (SBS): it keeps its users in the data folder, one folder each.
using System;
using System.IO;
using UnityEngine;

namespace Alsanor.Backend
{
	public static partial class SbsServer
	{
		// The server's own folder inside the data folder.
		public static string Root
		{
			get { return Path.Combine(Application.persistentDataPath, "sbs-server"); }
		}

		// A new anonymous user, as the sign-in of a device that has no session asks for.
		public static string RegisterAnonymousUser()
		{
			string userId = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(UserFolder(userId));
			Debug.Log("SBS: registered user " + userId);
			return userId;
		}

		public static bool IsKnownUser(string userId)
		{
			return !string.IsNullOrEmpty(userId) && Directory.Exists(UserFolder(userId));
		}

		public static string UserFolder(string userId)
		{
			return Path.Combine(Root, "users", userId);
		}
	}
}
