namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Created by its context, injected, then told so through OnPostConstruct; OnDeconstruct runs
	/// when the context goes.
	/// </summary>
	public abstract class BaseController
	{
		internal void PostConstruct()
		{
			OnPostConstruct();
		}

		internal void Deconstruct()
		{
			OnDeconstruct();
		}

		protected virtual void OnPostConstruct()
		{
		}

		protected virtual void OnDeconstruct()
		{
		}
	}

	public abstract class BaseCommandController : BaseController
	{
		[Inject] public CommandFactory _commandFactory { protected get; set; }

		protected T GetCommand<T>() where T : BaseCommand
		{
			return _commandFactory.Get<T>();
		}
	}
}
