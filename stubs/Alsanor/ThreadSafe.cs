// Stand-in for the Alsanor SDK's Alsanor.ThreadSafe.* (main-thread helpers): the game runs on one thread here, so work runs at once.
using System;

namespace Alsanor.ThreadSafe.Async
{
	public class Async<T>
	{
		private readonly Func<T> function;

		public Async(Func<T> function)
		{
			this.function = function;
		}

		public Async<T> OnMainThread()
		{
			return this;
		}

		public T RunSynchronously()
		{
			return function();
		}
	}
}

namespace Alsanor.ThreadSafe.Unity3D
{
	public static class Paths
	{
		public static string PersistentDataPath
		{
			get { return UnityEngine.Application.persistentDataPath; }
		}
	}
}
