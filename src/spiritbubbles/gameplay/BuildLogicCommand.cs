/*
 * Turns the logic section of a LevelConfig into injected logic blocks. One LogicLineDeserializer
 * is built from the config, its lines are stored on LogicModel, and that same instance is handed
 * to every block's Setup. Each config list is walked in turn, and each block is created through
 * CreateBlock so its injected properties are set before Setup. Most kinds of block are then added
 * to a matching LogicModel list.
 */
using strange.extensions.injector.api;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class BuildLogicCommand : BaseCommand
	{
		[Inject]
		public LogicModel _logicModel { private get; set; }

		[Inject]
		public IInjectionBinder _injectionBinder { private get; set; }

		public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMapping)
		{
			var logicLineDeserializer = new LogicLineDeserializer(levelConfig);
			_logicModel.logicLines = logicLineDeserializer.LogicLines;

			// Grid groups are indexed by config id here because the power-up attractor switches
			// set up later receive this map. A repeated id replaces the earlier entry in the map,
			// though both blocks stay in the model list.
			var gridGroups = new Dictionary<int, GridGroupBlock>();
			foreach(var gridGroupConfig in levelConfig.logic.gridGroups)
			{
				var gridGroupBlock = CreateBlock<GridGroupBlock>();
				// Setup gets the bubble and collectible maps from BuildLevelCommand, so those
				// builders must have run first.
				gridGroupBlock.Setup(gridGroupConfig, logicLineDeserializer, referenceMapping.createdBubbles, referenceMapping.createdCollectibles);
				_logicModel.gridGroups.Add(gridGroupBlock);

				gridGroups[gridGroupConfig.id] = gridGroupBlock;
			}

			foreach (var logicNodeConfig in levelConfig.logic.logicNodes)
			{
				var logicNodeBlock = CreateBlock<LogicNodeBlock>();
				logicNodeBlock.Setup(logicNodeConfig, logicLineDeserializer);
				_logicModel.logicNodes.Add(logicNodeBlock);
			}

			foreach (var cannonConfig in levelConfig.logic.cannonRuleOverwriteSwitches)
			{
				var cannonRuleOverwriteSwitchBlock = CreateBlock<CannonRuleOverwriteSwitchBlock>();
				cannonRuleOverwriteSwitchBlock.Setup(cannonConfig, logicLineDeserializer);
				_logicModel.cannonRuleOverwriteSwitches.Add(cannonRuleOverwriteSwitchBlock);
			}

			foreach (var powerUpAttractorSwitchConfig in levelConfig.logic.powerUpAttractorSwitches)
			{
				var powerUpAttractorSwitchBlock = CreateBlock<PowerUpAttractorSwitchBlock>();
				powerUpAttractorSwitchBlock.Setup(powerUpAttractorSwitchConfig, logicLineDeserializer, gridGroups);
				_logicModel.powerUpAttractorSwitches.Add(powerUpAttractorSwitchBlock);
			}

			foreach (var logicTriggerConfig in levelConfig.logic.logicTriggers)
			{
				var logicTriggerBlock = CreateBlock<LogicTriggerBlock>();
				logicTriggerBlock.Setup(logicTriggerConfig, logicLineDeserializer);
				_logicModel.triggers.Add(logicTriggerBlock);
			}

			// Tutorial, track funnel, story element switch and block input switch blocks are set
			// up but not added to any LogicModel list.
			foreach (var tutorialLogicConfig in levelConfig.logic.tutorialLogics)
			{
				var tutorialLogicBlock = CreateBlock<TutorialLogicBlock>();
				tutorialLogicBlock.Setup(tutorialLogicConfig, logicLineDeserializer);
			}

			foreach (var trackFunnelLogicConfig in levelConfig.logic.trackFunnelLogics)
			{
				var trackFunnelLogicBlock = CreateBlock<TrackFunnelLogicBlock>();
				trackFunnelLogicBlock.Setup(trackFunnelLogicConfig, logicLineDeserializer);
			}

			foreach (var gameplayStoryElementSwitch in levelConfig.logic.storyElementSwitches)
			{
				var gameplayStoryElementSwitchHandleBlock = CreateBlock<GameplayStoryElementSwitchBlock>();
				gameplayStoryElementSwitchHandleBlock.Setup(gameplayStoryElementSwitch, logicLineDeserializer, referenceMapping.createdStoryElements);
			}

			foreach (var litFireLogicConfig in levelConfig.logic.litFireLogics)
			{
				var litFireLogicBlock = CreateBlock<LitFireLogicBlock>();
				litFireLogicBlock.Setup(litFireLogicConfig, logicLineDeserializer, referenceMapping.createdObjectiveFlammable);
				_logicModel.litFireLogics.Add(litFireLogicBlock);
			}

			foreach (var blockInputSwitchConfig in levelConfig.logic.blockInputSwitches)
			{
				var blockInputSwitchBlock = CreateBlock<BlockInputSwitchBlock>();
				blockInputSwitchBlock.Setup(blockInputSwitchConfig, logicLineDeserializer);
			}
		}

		/// <summary>
		/// Creates a block with its parameterless constructor and lets the injector fill its
		/// [Inject] properties, so Setup can use those dependencies. The new() constraint limits T
		/// to types with a public parameterless constructor.
		/// </summary>
		private T CreateBlock<T>() where T : class, new()
		{
			T output = new T();
			_injectionBinder.injector.Inject(output);
			return output;
		}
	}
}
