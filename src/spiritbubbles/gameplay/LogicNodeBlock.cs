using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Keeps its output line at And, Or or Not of its input lines, from setup on.
	/// </summary>
	public class LogicNodeBlock : LogicBlock
	{
		private LogicNodeType _type;
		private readonly List<LogicLine> _inputLines = new List<LogicLine>();
		private LogicLine _outputLine;
		private bool _isEvaluating;

		public void Setup(LogicNodeConfig config, LogicLineDeserializer logicLineDeserializer)
		{
			_type = config.type;
			_outputLine = logicLineDeserializer.GetLogicLine(config.outputLine);
			foreach (int inputLineId in config.inputLines)
			{
				LogicLine inputLine = logicLineDeserializer.GetLogicLine(inputLineId);
				if (inputLine != null && !_inputLines.Contains(inputLine))
				{
					_inputLines.Add(inputLine);
				}
			}

			foreach (LogicLine inputLine in _inputLines)
			{
				inputLine.changedSignal.AddListener(HandleInputLineChanged);
			}
			Evaluate();
		}

		protected override void HandleInputLineChanged(LogicLine line)
		{
			if (!IsLogicDisabled)
			{
				Evaluate();
			}
		}

		/// <summary>
		/// And of no lines is off, Or of no lines is off, Not of no line is on. A node that feeds
		/// its own input is not evaluated again while it sets its output.
		/// </summary>
		private void Evaluate()
		{
			if (_isEvaluating)
			{
				return;
			}
			bool isOn;
			switch (_type)
			{
				case LogicNodeType.And:
					isOn = _inputLines.Count > 0 && _inputLines.TrueForAll(line => line.IsOn);
					break;
				case LogicNodeType.Or:
					isOn = _inputLines.Exists(line => line.IsOn);
					break;
				case LogicNodeType.Not:
					isOn = _inputLines.Count == 0 || !_inputLines[0].IsOn;
					break;
				default:
					SBDebug.LogError("Unknown logic node type", _type.ToString());
					return;
			}
			_isEvaluating = true;
			SetOutputLine(_outputLine, isOn);
			_isEvaluating = false;
		}
	}
}
