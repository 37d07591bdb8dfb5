using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Context that starts by hand: bindings first, then Start creates, binds and injects the
	/// controllers in list order and calls their OnPostConstruct. Removing the context calls their
	/// OnDeconstruct.
	/// </summary>
	public abstract class BaseControllerContext : CrossContext
	{
		List<BaseController> _controllers = new List<BaseController>();

		protected BaseControllerContext(ContextView contextView) : base(contextView)
		{
			contextView.context = this;
		}

		protected abstract List<BaseController> CreateControllers();

		protected override void mapBindings()
		{
			base.mapBindings();
			injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
			injectionBinder.Bind<CommandFactory>().ToValue(new CommandFactory(injectionBinder.injector));
		}

		protected override void postBindings()
		{
			base.postBindings();
			_controllers = CreateControllers();
			foreach (var controller in _controllers)
			{
				injectionBinder.Bind(controller.GetType()).ToValue(controller);
			}
			foreach (var controller in _controllers)
			{
				injectionBinder.injector.Inject(controller);
			}
			foreach (var controller in _controllers)
			{
				controller.PostConstruct();
			}
		}

		protected override void OnRemove()
		{
			foreach (var controller in _controllers)
			{
				controller.Deconstruct();
			}
			_controllers.Clear();
			base.OnRemove();
		}
	}
}
