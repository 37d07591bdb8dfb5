using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Marker base of the commands; each defines its own Execute or ExecuteAsync.
	/// </summary>
	public abstract class BaseCommand
	{
	}

	/// <summary>
	/// A command whose work runs as a coroutine on the context's runner.
	/// </summary>
	public abstract class BaseAsyncCommand : BaseCommand
	{
		[Inject] public CoroutineRunner _coroutineRunner { protected get; set; }

		protected Coroutine StartCoroutine(IEnumerator routine)
		{
			return _coroutineRunner.StartRoutine(routine);
		}
	}

	public abstract class AsyncCommand : BaseAsyncCommand
	{
		protected abstract IEnumerator Run();

		public Coroutine ExecuteAsync()
		{
			return StartCoroutine(Run());
		}
	}
}
