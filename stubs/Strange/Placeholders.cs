// Stand-in for StrangeIoC (dependency injection): namespaces that src only imports.
namespace strange.extensions.command.api
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.command.impl
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.signal.impl
{
	internal static class NamespaceMarker
	{
	}
}
