using System;
using UnityEngine;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// The game's log: breadcrumbs mark the steps that led to an error.
	/// </summary>
	public static class SBDebug
	{
		public static void AddBreadcrumb(string breadcrumb)
		{
			Debug.Log("Breadcrumb: " + breadcrumb);
		}

		public static void LogError(string message, string details = null)
		{
			Debug.LogError(details == null ? message : message + "\n" + details);
		}

		public static void LogError(Exception exception)
		{
			Debug.LogException(exception);
		}

		public static void LogWarning(string message, string details = null)
		{
			Debug.LogWarning(details == null ? message : message + "\n" + details);
		}
	}
}
