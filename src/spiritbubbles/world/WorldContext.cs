using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.world
{
	/// <summary>
	/// World scene context. It has no controllers of its own: the root handles the city pick with
	/// the shared application bindings.
	/// </summary>
	public class WorldContext : BaseControllerContext
	{
		public WorldContext(ContextView contextView) : base(contextView)
		{
		}

		protected override List<BaseController> CreateControllers()
		{
			return new List<BaseController>();
		}
	}
}
