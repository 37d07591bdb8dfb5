/*
 * The layout of all map node buttons. A lookup compares the path's branch and level with each
 * button's branchIndex and Index, checking the root button first and then Nodes in order, and
 * returns null when none matches.
 */
using System;

namespace alsanor.spiritbubbles.city.config
{
    [Serializable]
    public class MapNodeLayoutConfig
    {
        public MapNodeButtonConfig RootNodeButton; 
        public MapNodeButtonConfig[] Nodes;

        public MapNodeButtonConfig FindNodeButtonConfig(NodePath nodePath)
        {
            if (RootNodeButton.branchIndex == nodePath.branch && RootNodeButton.Index == nodePath.level) return RootNodeButton;
            foreach (MapNodeButtonConfig node in Nodes)
            {
                if (node.branchIndex == nodePath.branch && node.Index == nodePath.level)
                {
                    return node;
                }
            }

            return null;
        }
    }
}
