namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Scene entry point of a context that joins the application context as a child.
	/// </summary>
	public abstract class ChildContextBootstrap : ContextView
	{
		void Awake()
		{
			OnAwake();
		}

		protected abstract void OnAwake();
	}
}
