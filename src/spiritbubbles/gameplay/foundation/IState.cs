/*
 * Contract for a state, started with an injector and, optionally, the state that came before it.
 */
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.gameplay.foundation
{
	public interface IState
	{
		void Start (IInjector injector, State previousState = null);
	}
}
