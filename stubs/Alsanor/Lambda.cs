// Stand-in for the Alsanor SDK's Alsanor.Lambda.* (functional helpers): only the types that src names.
namespace Alsanor.Lambda.Control.Monad
{
	// Named only in the Alsanor.Services.Identity delegate and interface signatures; no member is called.
	public sealed class Maybe<T>
	{
	}

	public sealed class Either<L, R>
	{
	}
}

namespace Alsanor.Lambda.Control.Concurrent
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.Lambda.Data
{
	public struct Unit
	{
		public static readonly Unit Default = new Unit();
	}
}

namespace Alsanor.Lambda.Storage
{
	internal static class NamespaceMarker
	{
	}
}
