// Stand-in for namespaces that src only imports and no other stand-in fills.
namespace MapSystem
{
	internal static class NamespaceMarker
	{
	}
}

namespace MapSystem.Common
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Assertions
{
	internal static class NamespaceMarker
	{
	}
}
