namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Base of the level's logic blocks: plain objects made by BuildLogicCommand, injected, then
	/// set up from their config. Once DisableLogicCommand has run, changes of their input lines
	/// are ignored.
	/// </summary>
	public abstract class LogicBlock
	{
		[Inject]
		public LogicModel _logicModel { protected get; set; }

		protected bool IsLogicDisabled
		{
			get { return _logicModel.isDisabled; }
		}

		/// <summary>
		/// HandleInputLineChanged runs on every change of the line, and at once if the line is
		/// already on. A null line (none configured) is never listened to.
		/// </summary>
		protected void ListenToInputLine(LogicLine line)
		{
			if (line == null)
			{
				return;
			}
			line.changedSignal.AddListener(HandleLineChanged);
			if (line.IsOn)
			{
				HandleInputLineChanged(line);
			}
		}

		protected virtual void HandleInputLineChanged(LogicLine line)
		{
		}

		protected static void SetOutputLine(LogicLine line, bool isOn)
		{
			if (line != null)
			{
				line.SetOn(isOn);
			}
		}

		private void HandleLineChanged(LogicLine line)
		{
			if (!IsLogicDisabled)
			{
				HandleInputLineChanged(line);
			}
		}
	}
}
