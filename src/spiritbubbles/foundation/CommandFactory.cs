using System;
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Makes a new command for each Get, injected by the context that owns this factory.
	/// </summary>
	public class CommandFactory
	{
		readonly IInjector _injector;

		public CommandFactory(IInjector injector)
		{
			_injector = injector;
		}

		public T Get<T>() where T : BaseCommand
		{
			var command = Activator.CreateInstance<T>();
			_injector.Inject(command);
			return command;
		}
	}
}
