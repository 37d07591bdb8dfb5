/*
 * Pairs one bubble with a list of its neighboring grid nodes.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public struct BubbleNeighborsVO
    {
        public BubbleData bubble;
        public List<GridNodeData> neighbors;
    }
}
