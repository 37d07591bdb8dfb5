/*
 * Turns each rope config into a RopeData that joins two bubbles, links their grid nodes both ways,
 * and registers the rope with the engine and LevelModel.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildRopesCommand : BaseCommand
    {
        /// <summary>
        /// Engine listening for creation of ropes at start of level.
        /// </summary>
        [Inject]
        public IRopesEngine _ropesEngine { private get; set; }

        [Inject]
        public LevelModel _levelModel { private get; set; }


        public void Execute(LevelConfig levelConfig, Dictionary<int, BubbleData> createdBubbles)
        {
            for (int i = 0; i < levelConfig.ropes.Count; i++)
            {
                RopeConfig ropeConfig = levelConfig.ropes[i];

                //Mapping bubble gridNodes
                GridNodeData gridNode1 = createdBubbles[ropeConfig.bubbleRefs[0]].GridNodeData;
                // bubbleRefs holds config ids of bubbles from the grid bubble build, and only the
                // first two are read. An id missing from createdBubbles makes the Dictionary
                // indexer throw KeyNotFoundException.
                GridNodeData gridNode2 = createdBubbles[ropeConfig.bubbleRefs[1]].GridNodeData;

                //Connecting bubble Gridnodes
                gridNode1.ropeConnectedNodes.Add(gridNode2);
                // Each node lists the other, so a rope between bubbles 3 and 7 appears in both
                // nodes' ropeConnectedNodes.
                gridNode2.ropeConnectedNodes.Add(gridNode1);
				
                //Creating rope data
                RopeData ropeData = new RopeData();
                ropeData.connectedGridNodes = new List<GridNodeData>();
                ropeData.connectedGridNodes.Add(gridNode1);
                ropeData.connectedGridNodes.Add(gridNode2);


                //Attaching ropes to connected nodes
                gridNode1.attachedRopes.Add(ropeData);
                // Both nodes hold the same RopeData instance, so either end can reach the rope
                // and, through connectedGridNodes, the opposite node.
                gridNode2.attachedRopes.Add(ropeData);

                _ropesEngine.CreateRope(ropeConfig, ropeData);
				
                _levelModel.ropeList.Add(ropeData);
            }
        }
    }
}
