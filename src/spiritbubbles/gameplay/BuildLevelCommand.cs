/*
 * Builds a whole level from a LevelConfig inside one begin/end gameplay-state-change bracket. It
 * fills LevelModel, sets up scrolling, runs each element builder in a fixed order, links grid
 * nodes, and then starts culling. LevelElementsReferenceMapping carries the objects made by
 * earlier builders, keyed by config id, to the later builders that refer to them.
 */
using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class BuildLevelCommand : BaseCommand
	{
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public LevelModel _levelModel { private get; set; }

		[Inject]
		public ILevelScrollEngine _levelScrollEngine { private get; set; }

		public void Execute(GameplayStartParameters gameplayParameters, config.LevelConfig levelConfig)
		{
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			levelConfig.ValidateVersion();

			_levelModel.gameplayParameters = gameplayParameters;
			_levelModel.levelFeatureOverrides = new LevelFeatureOverrideList(levelConfig.levelFeatureOverrides);
			_levelModel.timeStarted = DateTime.UtcNow;
			_levelModel.levelHeight = levelConfig.LevelHeight;

			_levelScrollEngine.Setup(levelConfig.LevelHeight, levelConfig.objectiveType);

			LevelElementsReferenceMapping referenceMapping = new LevelElementsReferenceMapping();

			// Grid bubbles are built first because the balloon, rope and logic builders below look
			// bubbles up in createdBubbles by id; building them later would leave those lookups
			// empty.
			_commandFactory.Get<BuildGridBubblesCommand>().Execute(levelConfig, ref referenceMapping.createdBubbles);
			_commandFactory.Get<BuildCannonCommand>().Execute(levelConfig);
			// The objective builder fills the collectible and flammable maps that
			// BuildLogicCommand reads, so it must also run before the logic step.
			_commandFactory.Get<BuildObjectiveCommand>().Execute(levelConfig, ref referenceMapping.createdCollectibles, ref referenceMapping.createdObjectiveFlammable);
			_commandFactory.Get<BuildSpikesCommand>().Execute(levelConfig);
			_commandFactory.Get<BuildBouncersCommand>().Execute(levelConfig);
			_commandFactory.Get<BuildLiftingBalloonsCommand>().Execute(levelConfig, referenceMapping.createdBubbles);
			_commandFactory.Get<BuildRopesCommand>().Execute(levelConfig, referenceMapping.createdBubbles);
			_commandFactory.Get<BuildGameplayStoryElementsCommand>().Execute(levelConfig, ref referenceMapping.createdStoryElements);
			_commandFactory.Get<BuildLogicCommand>().Execute(levelConfig, referenceMapping);

			// This runs only after every builder has added its nodes to gridNodeList, so the
			// collectible nodes added by the objective step are linked too.
			_gameplayNoAllocCommands.CreateConnectionsCommand.Execute(_levelModel.gridNodeList, 1f);

			_commandFactory.Get<InitializeCullingCommand>().Execute();
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}
	}

	/// <summary>
	/// Lookup tables shared during one build; each maps a level-config id to the runtime data
	/// created for it.
	/// </summary>
	public class LevelElementsReferenceMapping
	{
		public System.Collections.Generic.Dictionary<int, BubbleData> createdBubbles = new System.Collections.Generic.Dictionary<int, BubbleData>();
		public System.Collections.Generic.Dictionary<int, ObjectiveCollectibleData> createdCollectibles = new System.Collections.Generic.Dictionary<int, ObjectiveCollectibleData>();
		public System.Collections.Generic.Dictionary<int, GameplayStoryElementData> createdStoryElements = new System.Collections.Generic.Dictionary<int, GameplayStoryElementData>();
		public System.Collections.Generic.Dictionary<int, FireObjectiveFlammableData> createdObjectiveFlammable = new System.Collections.Generic.Dictionary<int, FireObjectiveFlammableData>();
	}
}
