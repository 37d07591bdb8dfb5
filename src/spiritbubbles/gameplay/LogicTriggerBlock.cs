using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Counts the times its trigger happens (FireLogicTriggerBlocksCommand calls Fire for every
	/// trigger) and turns its output line on for good at the configured occurrence.
	/// </summary>
	public class LogicTriggerBlock : LogicBlock
	{
		private LogicTriggerConfig _config;
		private LogicLine _outputLine;
		private int _occurrences;

		public void Setup(LogicTriggerConfig config, LogicLineDeserializer logicLineDeserializer)
		{
			_config = config;
			_outputLine = logicLineDeserializer.GetLogicLine(config.outputLine);
		}

		/// <summary>
		/// Triggers of another type are ignored. An occurrence below 1 counts as 1.
		/// </summary>
		public void Fire(LogicTriggerType triggerType)
		{
			if (IsLogicDisabled || triggerType != _config.triggerType)
			{
				return;
			}
			_occurrences++;
			if (_occurrences == System.Math.Max(1, _config.occurrence))
			{
				SetOutputLine(_outputLine, true);
			}
		}
	}
}
