using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The level's logic: its lines and the blocks that others look up after BuildLogicCommand.
	/// </summary>
	public class LogicModel
	{
		public List<LogicLine> logicLines = new List<LogicLine>();
		public List<GridGroupBlock> gridGroups = new List<GridGroupBlock>();
		public List<LogicNodeBlock> logicNodes = new List<LogicNodeBlock>();
		public List<CannonRuleOverwriteSwitchBlock> cannonRuleOverwriteSwitches = new List<CannonRuleOverwriteSwitchBlock>();
		public List<PowerUpAttractorSwitchBlock> powerUpAttractorSwitches = new List<PowerUpAttractorSwitchBlock>();
		public List<LogicTriggerBlock> triggers = new List<LogicTriggerBlock>();
		public List<LitFireLogicBlock> litFireLogics = new List<LitFireLogicBlock>();

		/// <summary>
		/// Set by DisableLogicCommand (when the fireworks start); the blocks do nothing after it.
		/// </summary>
		public bool isDisabled;
	}
}
