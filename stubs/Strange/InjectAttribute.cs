// Stand-in for StrangeIoC (dependency injection): the global [Inject] attribute that marks properties the injector fills.
using System;

[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}
