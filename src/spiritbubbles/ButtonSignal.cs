using Alsanor.Signals;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// A signal dispatched by a UI button press.
	/// </summary>
	public class ButtonSignal : Signal
	{
	}

	public class ButtonSignal<T> : Signal<T>
	{
	}
}
