using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Makes one logic line for each line id that the level's logic blocks name (ids below 0 name
	/// no line), in the order they are first named, and hands them to the blocks by id.
	/// </summary>
	public class LogicLineDeserializer
	{
		private readonly Dictionary<int, LogicLine> _linesById = new Dictionary<int, LogicLine>();

		public LogicLineDeserializer(LevelConfig levelConfig)
		{
			LogicLines = new List<LogicLine>();

			LogicConfig logic = levelConfig.logic;
			if (logic == null)
			{
				return;
			}

			foreach (var gridGroup in logic.gridGroups)
			{
				AddLine(gridGroup.outputLine);
			}
			foreach (var logicNode in logic.logicNodes)
			{
				foreach (int inputLine in logicNode.inputLines)
				{
					AddLine(inputLine);
				}
				AddLine(logicNode.outputLine);
			}
			foreach (var cannonRuleSwitch in logic.cannonRuleOverwriteSwitches)
			{
				AddLine(cannonRuleSwitch.inputLine);
			}
			foreach (var powerUpAttractorSwitch in logic.powerUpAttractorSwitches)
			{
				AddLine(powerUpAttractorSwitch.inputLine);
			}
			foreach (var logicTrigger in logic.logicTriggers)
			{
				AddLine(logicTrigger.outputLine);
			}
			foreach (var tutorialLogic in logic.tutorialLogics)
			{
				AddLine(tutorialLogic.inputLine);
			}
			foreach (var trackFunnelLogic in logic.trackFunnelLogics)
			{
				AddLine(trackFunnelLogic.inputLine);
			}
			foreach (var storyElementSwitch in logic.storyElementSwitches)
			{
				AddLine(storyElementSwitch.inputLine);
			}
			foreach (var litFireLogic in logic.litFireLogics)
			{
				AddLine(litFireLogic.outputLine);
			}
			foreach (var blockInputSwitch in logic.blockInputSwitches)
			{
				AddLine(blockInputSwitch.inputLine);
			}
		}

		public List<LogicLine> LogicLines { get; private set; }

		/// <summary>
		/// The line of that id; null for an id below 0 (no line). An id that no block named gets a
		/// line of its own too, which nothing else drives.
		/// </summary>
		public LogicLine GetLogicLine(int id)
		{
			if (id < 0)
			{
				return null;
			}
			return AddLine(id);
		}

		private LogicLine AddLine(int id)
		{
			if (id < 0)
			{
				return null;
			}
			LogicLine line;
			if (!_linesById.TryGetValue(id, out line))
			{
				line = new LogicLine(id);
				_linesById[id] = line;
				LogicLines.Add(line);
			}
			return line;
		}
	}
}
