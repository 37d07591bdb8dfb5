using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// The level's logic blocks. Blocks talk through logic lines named by int ids (-1: none); a
	/// line is off until a block turns it on, and LogicLineDeserializer makes one line for each id
	/// the blocks name.
	/// </summary>
	[Serializable]
	public class LogicConfig
	{
		public List<GridGroupConfig> gridGroups = new List<GridGroupConfig>();
		public List<LogicNodeConfig> logicNodes = new List<LogicNodeConfig>();
		public List<CannonRuleOverwriteSwitchConfig> cannonRuleOverwriteSwitches = new List<CannonRuleOverwriteSwitchConfig>();
		public List<PowerUpAttractorSwitchConfig> powerUpAttractorSwitches = new List<PowerUpAttractorSwitchConfig>();
		public List<LogicTriggerConfig> logicTriggers = new List<LogicTriggerConfig>();
		public List<TutorialLogicConfig> tutorialLogics = new List<TutorialLogicConfig>();
		public List<TrackFunnelLogicConfig> trackFunnelLogics = new List<TrackFunnelLogicConfig>();
		public List<GameplayStoryElementSwitchConfig> storyElementSwitches = new List<GameplayStoryElementSwitchConfig>();
		public List<LitFireLogicConfig> litFireLogics = new List<LitFireLogicConfig>();
		public List<BlockInputSwitchConfig> blockInputSwitches = new List<BlockInputSwitchConfig>();
	}

	public enum LogicNodeType
	{
		And = 0,
		Or = 1,
		Not = 2
	}

	/// <summary>
	/// Grid bubbles and collectibles taken as one group (the id, unique among groups, is what
	/// power-up attractors refer to); its output line turns on once all of them have left the grid.
	/// </summary>
	[Serializable]
	public class GridGroupConfig
	{
		public int id;
		public List<int> bubbleRefs = new List<int>();
		public List<int> collectibleRefs = new List<int>();
		public int outputLine = -1;
	}

	/// <summary>
	/// Its output line is on while its input lines are: all of them (And), any (Or), or, for Not,
	/// while its first input line is off.
	/// </summary>
	[Serializable]
	public class LogicNodeConfig
	{
		public LogicNodeType type;
		public List<int> inputLines = new List<int>();
		public int outputLine = -1;
	}

	/// <summary>
	/// While its input line is on, cannonRule is stacked on top of the level's cannon rule.
	/// </summary>
	[Serializable]
	public class CannonRuleOverwriteSwitchConfig
	{
		public int inputLine = -1;
		public CannonRuleConfig cannonRule = new CannonRuleConfig();
	}

	/// <summary>
	/// While its input line is on (always, with none), companion power-ups go to bubbles of the
	/// grid groups named in gridGroupRefs.
	/// </summary>
	[Serializable]
	public class PowerUpAttractorSwitchConfig
	{
		public int inputLine = -1;
		public List<int> gridGroupRefs = new List<int>();
	}

	/// <summary>
	/// Turns its output line on when the trigger happens for the occurrence-th time (1: the
	/// first time; a cannon shot trigger with occurrence 3 fires on the third shot).
	/// </summary>
	[Serializable]
	public class LogicTriggerConfig
	{
		public LogicTriggerType triggerType;
		public int occurrence = 1;
		public int outputLine = -1;
	}

	/// <summary>
	/// Shows the tutorial once, when its input line turns on.
	/// </summary>
	[Serializable]
	public class TutorialLogicConfig
	{
		public int inputLine = -1;
		public TutorialName tutorialName;
	}

	/// <summary>
	/// Tracks the funnel step once, when its input line turns on.
	/// </summary>
	[Serializable]
	public class TrackFunnelLogicConfig
	{
		public int inputLine = -1;
		public FunnelStep funnelStep;
	}

	/// <summary>
	/// Shows the story elements named in storyElementRefs while its input line is on and hides
	/// them when it turns off.
	/// </summary>
	[Serializable]
	public class GameplayStoryElementSwitchConfig
	{
		public int inputLine = -1;
		public List<int> storyElementRefs = new List<int>();
	}

	/// <summary>
	/// Turns its output line on once every flammable named in flammableRefs is lit.
	/// </summary>
	[Serializable]
	public class LitFireLogicConfig
	{
		public List<int> flammableRefs = new List<int>();
		public int outputLine = -1;
	}

	/// <summary>
	/// Blocks the player's gameplay input while its input line is on.
	/// </summary>
	[Serializable]
	public class BlockInputSwitchConfig
	{
		public int inputLine = -1;
	}
}
