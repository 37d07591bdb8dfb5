using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
	public enum ObjectiveType
	{
		GoldenHinges = 0,
		Balloon = 1,
		Collectibles = 2,
		Fire = 3,
		MineCart = 4
	}

	public enum LogicTriggerType
	{
		/// <summary>
		/// None is -1, so 0 stays free for LevelStart.
		/// </summary>
		None = -1,
		LevelStart = 0,
		CannonShot = 1,
		LateLevelStart = 2,
		ScrollComplete = 3
	}

	public enum RepeatedColorsReductionType
	{
		Default = 0,
		Strong = 1,
	}

	/// <summary>
	/// Each value stands for one override per level; None means no override.
	/// </summary>
	public enum LevelFeatureOverride
	{
		None = 0,
		SkipObjectiveDialog = 1,
		DisableSwapBubbles = 2
	}

	public enum GameplayStoryElementType
	{
		AimingArrow = 0,
		ExclamationMarks = 1,
		ScrollBlock = 2
	}

	/// <summary>
	/// One level: its objective and shots, what the grid and the level hold at the start, and its
	/// logic. Read from a level bundle (LevelConfigWrapper) or from JSON; lists left out are empty.
	/// </summary>
	[Serializable]
	public class LevelConfig
	{
		private const int CURRENT_VERSION = 1;

		public int version;

		/// <summary>
		/// Height of the level's top, in world units; the level scrolls until the screen top
		/// reaches it.
		/// </summary>
		public float levelHeight;

		public int numberOfShots;
		public ObjectiveType objectiveType;
		public int objectiveGoal;
		public List<LevelFeatureOverride> levelFeatureOverrides = new List<LevelFeatureOverride>();

		public CannonRuleConfig cannonRule = new CannonRuleConfig();
		public CompanionConfig companion = new CompanionConfig();

		public List<GridBubbleConfig> gridBubbles = new List<GridBubbleConfig>();
		public List<RopeConfig> ropes = new List<RopeConfig>();
		public List<LiftingBalloonConfig> liftingBalloons = new List<LiftingBalloonConfig>();
		public List<SpikesConfig> spikes = new List<SpikesConfig>();
		public List<BouncerConfig> bouncers = new List<BouncerConfig>();
		public List<StringBouncerConfig> stringBouncers = new List<StringBouncerConfig>();
		public List<StringBouncerConnectionConfig> stringBouncerConnections = new List<StringBouncerConnectionConfig>();
		public List<GameplayStoryElementConfig> storyElements = new List<GameplayStoryElementConfig>();

		public List<ObjectiveBalloonConfig> objectiveBalloons = new List<ObjectiveBalloonConfig>();
		public List<ObjectiveCollectibleConfig> objectiveCollectibles = new List<ObjectiveCollectibleConfig>();
		public List<FireObjectiveRoomConfig> fireObjectiveRooms = new List<FireObjectiveRoomConfig>();
		public List<MineCartWaypointConfig> mineCartWaypoints = new List<MineCartWaypointConfig>();

		public LogicConfig logic = new LogicConfig();

		public float LevelHeight
		{
			get { return levelHeight; }
		}

		/// <summary>
		/// Throws for a level written in a format version this code does not read.
		/// </summary>
		public void ValidateVersion()
		{
			if (version != CURRENT_VERSION)
			{
				throw new UnityException("Level config version " + version + " is not supported; expected " + CURRENT_VERSION);
			}
		}
	}
}
