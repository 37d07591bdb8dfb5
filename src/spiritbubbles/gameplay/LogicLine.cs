using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A named on/off wire between logic blocks. It starts off; changedSignal fires only when the
	/// value really changes.
	/// </summary>
	public class LogicLine
	{
		public readonly int id;
		public readonly Signal<LogicLine> changedSignal = new Signal<LogicLine>();

		public LogicLine(int id)
		{
			this.id = id;
		}

		public bool IsOn { get; private set; }

		public void SetOn(bool isOn)
		{
			if (IsOn == isOn)
			{
				return;
			}
			IsOn = isOn;
			changedSignal.Dispatch(this);
		}
	}
}
