/*
 * Holds per-level state: start parameters, lists of grid nodes, hinges, power-ups and ropes, the
 * level's feature overrides, the start time and the level height. LevelFeatureOverrideList answers
 * whether a given override is present in the list it wraps.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class LevelFeatureOverrideList
	{
		private readonly List<LevelFeatureOverride> _overrides;

		public LevelFeatureOverrideList(List<LevelFeatureOverride> overrides)
		{
			 _overrides = overrides;
		}

		/// <summary>
		/// Linear search comparing with ==, so duplicate entries change nothing. A null list given
		/// to the constructor throws here instead.
		/// </summary>
		public bool IsSet(LevelFeatureOverride overrideFlag)
		{
			return _overrides.Exists(o => o == overrideFlag);
		}
	}

	public class LevelModel
	{
		public GameplayStartParameters gameplayParameters;
		public List<GridNodeData> gridNodeList = new List<GridNodeData>();
		public List<HingeData> hingeDataList = new List<HingeData>();
		public List<PowerUpData> powerUpDataList = new List<PowerUpData>();
		public List<RopeData> ropeList = new List<RopeData>();
		public LevelFeatureOverrideList levelFeatureOverrides;
		public DateTime timeStarted;
		public float levelHeight;
	}
}
