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
}
