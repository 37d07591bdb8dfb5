// Stand-in for StrangeIoC (dependency injection): contexts, the first context and its children, cross-context binders.
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace strange.extensions.context.api
{
	public interface IContext
	{
		IContext Start();
		void AddContext(IContext context);
		void RemoveContext(IContext context);
	}
}

namespace strange.extensions.context.impl
{
	public class Context : IContext
	{
		// The first context made becomes this; later ones become its children. Set it to null to start afresh.
		public static IContext firstContext;

		private readonly List<Context> children = new List<Context>();
		private Context parent;
		private bool removed;

		public Context(object view)
		{
			if (firstContext == null)
			{
				firstContext = this;
			}
			else
			{
				firstContext.AddContext(this);
			}
		}

		// Nothing starts by itself: the owner binds its values, then calls Start.
		public virtual IContext Start()
		{
			mapBindings();
			postBindings();
			Launch();
			return this;
		}

		protected virtual void mapBindings()
		{
		}

		protected virtual void postBindings()
		{
		}

		public virtual void Launch()
		{
		}

		public virtual void AddContext(IContext context)
		{
			var child = (Context)context;
			child.parent?.children.Remove(child);
			child.parent = this;
			children.Add(child);
		}

		// Removes the given context wherever it hangs (and its own children first): it gets OnRemove once,
		// then its bindings are dropped and its parent forgets it.
		public virtual void RemoveContext(IContext context)
		{
			var removing = context as Context;
			if (removing == null || removing.removed)
			{
				return;
			}
			removing.removed = true;
			foreach (var child in removing.children.ToArray())
			{
				removing.RemoveContext(child);
			}
			removing.parent?.children.Remove(removing);
			removing.parent = null;
			if (firstContext == removing)
			{
				firstContext = null;
			}
			removing.OnRemove();
			removing.DropBindings();
		}

		protected virtual void OnRemove()
		{
		}

		private protected virtual void DropBindings()
		{
		}
	}

	public class CrossContext : Context
	{
		private InjectionBinder binder;

		public CrossContext(object view) : base(view)
		{
		}

		public ICrossContextInjectionBinder injectionBinder
		{
			get { return Binder; }
		}

		private InjectionBinder Binder
		{
			get { return binder ?? (binder = new InjectionBinder()); }
		}

		public override void AddContext(IContext context)
		{
			base.AddContext(context);
			var child = context as CrossContext;
			if (child != null)
			{
				child.Binder.parent = Binder;
			}
		}

		private protected override void DropBindings()
		{
			Binder.Clear();
		}
	}
}
