// Stand-in for the Unity engine (UnityEngine): the engine's generic exception type.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException()
			: base("A Unity Runtime error occurred!")
		{
		}

		public UnityException(string message)
			: base(message)
		{
		}

		public UnityException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
