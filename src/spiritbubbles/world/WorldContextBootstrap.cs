using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.world
{
	/// <summary>
	/// Entry point of the World scene: starts the world context, then injects the world root.
	/// </summary>
	public class WorldContextBootstrap : ChildContextBootstrap
	{
		public WorldRoot worldRoot;

		protected override void OnAwake()
		{
			WorldContext worldContext = new WorldContext(this);
			context = worldContext;
			context.Start();

			// The world root is a scene object, so it is injected by hand and then told
			// construction is finished.
			worldContext.injectionBinder.injector.Inject(worldRoot);
			worldRoot.OnPostConstruct();
		}
	}
}
