// Stand-in for the Unity engine (UnityEngine): the Debug log written to standard output, one line per message; an
// exception is also reported to Application.logMessageReceived, as "Class: message" with its stack trace.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write("[Log] ", message);
		}

		public static void LogWarning(object message)
		{
			Write("[Warning] ", message);
		}

		public static void LogError(object message)
		{
			Write("[Error] ", message);
		}

		public static void LogException(Exception exception)
		{
			Write("[Exception] ", exception == null ? null : exception.ToString());
			if (exception != null)
				Application.ReportLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}

		static void Write(string prefix, object message)
		{
			Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}
}
