// Stand-in for the Alsanor SDK: namespaces that src only imports (Alsanor.Coroutines, Alsanor.Foundation, Alsanor.Foundation.Json).
namespace Alsanor.Coroutines
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.Foundation
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.Foundation.Json
{
	internal static class NamespaceMarker
	{
	}
}
