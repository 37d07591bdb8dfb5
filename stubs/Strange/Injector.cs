// Stand-in for StrangeIoC (dependency injection): injection binder with cross-context bindings.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.api
{
	public interface IInjector
	{
		object Inject(object target);
	}

	public interface IInjectionBinding
	{
		IInjectionBinding ToValue(object value);
		IInjectionBinding ToSingleton();
		IInjectionBinding To(object typeOrInstance);
		IInjectionBinding CrossContext();
	}

	public interface IInjectionBinder
	{
		IInjector injector { get; }
		IInjectionBinding Bind<T>();
		IInjectionBinding Bind(Type type);
		T GetInstance<T>();
	}

	public interface ICrossContextInjectionBinder : IInjectionBinder
	{
	}
}

namespace strange.extensions.injector.impl
{
	// One binder per context. A type bound here wins; otherwise the parent binders' CrossContext()
	// bindings are used, and those are resolved (created and injected) by the binder that owns them.
	internal sealed class InjectionBinder : ICrossContextInjectionBinder, IInjector
	{
		private static readonly ConcurrentDictionary<Type, PropertyInfo[]> injectionPoints = new ConcurrentDictionary<Type, PropertyInfo[]>();

		private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

		internal InjectionBinder parent;

		public IInjector injector
		{
			get { return this; }
		}

		public IInjectionBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		public IInjectionBinding Bind(Type type)
		{
			var binding = new InjectionBinding(this, type);
			bindings[type] = binding;
			return binding;
		}

		public T GetInstance<T>()
		{
			return (T)GetInstance(typeof(T));
		}

		public object GetInstance(Type type)
		{
			InjectionBinding binding;
			if (!bindings.TryGetValue(type, out binding))
			{
				binding = parent?.FindCrossContext(type);
			}
			if (binding == null)
			{
				// In this stub a type with no binding throws InvalidOperationException, but
				// StrangeIoC throws its own InjectionException.
				throw new InvalidOperationException("Injection: no binding for " + type.FullName);
			}
			return binding.GetValue();
		}

		private InjectionBinding FindCrossContext(Type type)
		{
			InjectionBinding binding;
			if (bindings.TryGetValue(type, out binding) && binding.isCrossContext)
			{
				return binding;
			}
			return parent?.FindCrossContext(type);
		}

		public object Inject(object target)
		{
			if (target == null)
			{
				throw new ArgumentNullException(nameof(target), "Injection: cannot inject into null");
			}
			foreach (var property in injectionPoints.GetOrAdd(target.GetType(), FindInjectionPoints))
			{
				object value;
				try
				{
					value = GetInstance(property.PropertyType);
				}
				catch (Exception e)
				{
					throw new InvalidOperationException("Injection into " + target.GetType().FullName + "." + property.Name + " failed: wanted " + property.PropertyType.FullName + ". " + e.Message, e);
				}
				property.SetValue(target, value);
			}
			return target;
		}

		// Every [Inject] property of the type and of each base type, base types first.
		private static PropertyInfo[] FindInjectionPoints(Type type)
		{
			var points = new List<PropertyInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				var declared = t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(p => p.IsDefined(typeof(InjectAttribute), true)).ToArray();
				foreach (var property in declared)
				{
					if (property.GetSetMethod(true) == null)
					{
						throw new InvalidOperationException("Injection: " + t.FullName + "." + property.Name + " has [Inject] but no setter");
					}
				}
				points.InsertRange(0, declared);
			}
			return points.ToArray();
		}

		/// <summary>
		/// This stub builds instances only through a public parameterless constructor and calls no
		/// [PostConstruct] method after injection. StrangeIoC can also build through a constructor
		/// with parameters, filling them from its bindings, and then calls the [PostConstruct]
		/// methods.
		/// </summary>
		internal object Create(Type type)
		{
			if (type.IsAbstract || type.IsInterface)
			{
				throw new InvalidOperationException("Injection: cannot create " + type.FullName + " (abstract or interface); bind it with ToValue or To<Concrete>()");
			}
			if (type.GetConstructor(Type.EmptyTypes) == null)
			{
				throw new InvalidOperationException("Injection: " + type.FullName + " has no public parameterless constructor");
			}
			return Activator.CreateInstance(type);
		}

		internal void Clear()
		{
			bindings.Clear();
			parent = null;
		}
	}

	internal sealed class InjectionBinding : IInjectionBinding
	{
		private enum Kind { NewInstance, Singleton, Value }

		private readonly InjectionBinder owner;
		private readonly Type boundType;
		private Type concreteType;
		private Kind kind;
		private object value;
		internal bool isCrossContext;

		internal InjectionBinding(InjectionBinder owner, Type boundType)
		{
			this.owner = owner;
			this.boundType = boundType;
			concreteType = boundType;
		}

		public IInjectionBinding ToValue(object value)
		{
			if (value != null && !boundType.IsInstanceOfType(value))
			{
				throw new InvalidOperationException("Injection: a " + value.GetType().FullName + " cannot be bound to " + boundType.FullName);
			}
			kind = Kind.Value;
			this.value = value;
			return this;
		}

		public IInjectionBinding ToSingleton()
		{
			kind = Kind.Singleton;
			value = null;
			return this;
		}

		public IInjectionBinding To(object typeOrInstance)
		{
			var type = typeOrInstance as Type;
			if (type == null)
			{
				return ToValue(typeOrInstance);
			}
			if (!boundType.IsAssignableFrom(type))
			{
				throw new InvalidOperationException("Injection: " + type.FullName + " cannot be bound to " + boundType.FullName);
			}
			concreteType = type;
			if (kind == Kind.Value)
			{
				kind = Kind.NewInstance;
			}
			value = null;
			return this;
		}

		public IInjectionBinding CrossContext()
		{
			isCrossContext = true;
			return this;
		}

		internal object GetValue()
		{
			if (kind == Kind.Value || (kind == Kind.Singleton && value != null))
			{
				return value;
			}
			var instance = owner.Create(concreteType);
			if (kind == Kind.Singleton)
			{
				// Kept before injecting so that a dependency cycle gets this instance instead of looping.
				value = instance;
			}
			try
			{
				owner.Inject(instance);
			}
			catch
			{
				if (kind == Kind.Singleton)
				{
					value = null;
				}
				throw;
			}
			return instance;
		}
	}
}
