/*
 * For each objective collectible in the config, creates its data, registers its grid node with the
 * level, and asks the engine to place it at the configured grid cell.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildObjectiveCollectiblesCommand : BaseCommand
    {
        [Inject]
        public LevelModel _levelModel { private get; set; }

        /// <summary>
        /// Engine listening for creation of objective collectible.
        /// </summary>
        [Inject]
        public IObjectiveCollectibleEngine _objectiveCollectibleEngine { private get; set; }

        public void Execute(LevelConfig levelConfig, ref Dictionary<int, ObjectiveCollectibleData> createdCollectibles)
        {
            foreach (var objectiveCollectibleConfig in levelConfig.objectiveCollectibles)
            {
                var objectiveCollectibleData = new ObjectiveCollectibleData();

                // Adding the node to gridNodeList lets the later CreateConnectionsCommand in
                // BuildLevelCommand link it with the bubbles.
                _levelModel.gridNodeList.Add(objectiveCollectibleData.GridNodeData);
                _objectiveCollectibleEngine.CreateCollectible(objectiveCollectibleData, objectiveCollectibleConfig.gridX, objectiveCollectibleConfig.gridY);

                // Stored under the config id for BuildLogicCommand; a repeated id overwrites the
                // earlier entry.
                createdCollectibles[objectiveCollectibleConfig.id] = objectiveCollectibleData;
            }
        }
    }
}
