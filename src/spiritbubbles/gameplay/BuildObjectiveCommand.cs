/*
 * Resets ObjectivesModel to the level's objective type and goal with zero progress, then runs the
 * one builder that matches the type. Only the collectible and fire builders receive the reference
 * maps, which they fill for the logic step.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildObjectiveCommand : BaseCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ObjectivesModel _objectivesModel { private get; set; }

        public void Execute(LevelConfig levelConfig, ref Dictionary<int, ObjectiveCollectibleData> createdCollectibles, ref Dictionary<int, FireObjectiveFlammableData> createdObjectiveFlammable)
        {
            _objectivesModel.objectiveType = levelConfig.objectiveType;
            _objectivesModel.goal = levelConfig.objectiveGoal;
            _objectivesModel.progress = 0;

            // A type without a case here builds nothing beyond the model fields set above.
            switch (levelConfig.objectiveType)
            {
                case ObjectiveType.Balloon:
                    _commandFactory.Get<BuildObjectiveBalloonCommand>().Execute(levelConfig);
                    break;

                case ObjectiveType.Collectibles:
                    _commandFactory.Get<BuildObjectiveCollectiblesCommand>().Execute(levelConfig, ref createdCollectibles);
                    break;

                case ObjectiveType.Fire:
                    // The flammable map filled here is read later by the LitFireLogicBlock setup
                    // in BuildLogicCommand.
                    _commandFactory.Get<BuildFireObjectiveCommand>().Execute(levelConfig, ref createdObjectiveFlammable);
                    break;

                case ObjectiveType.MineCart:
                    _commandFactory.Get<BuildMineCartObjectiveCommand>().Execute(levelConfig);
                    break;
            }
        }
    }
}
