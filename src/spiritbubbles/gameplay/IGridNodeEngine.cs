/*
 * Contract for the bubble grid's node graph. Nodes are linked in batches or pairs, disconnected,
 * and marked culled or unculled. The graph is queried for nodes inside a circular area, for a
 * node's neighbours with an optional scan-radius coefficient, or for a node's world position.
 */
using UnityEngine;
using Alsanor.Signals;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IGridNodeEngine : IBaseEngine
	{
		void ConnectNodes(List<GridNodeEngine.ConnectNodesVO> connections);
		void ConnectNodes(GridNodeData node1, GridNodeData node2);
		void DisconnectNode(GridNodeData gridNodeData);
		void SetIsCulled(GridNodeData gridNodeData, bool isCulled);
		List<GridNodeData> FindGridNodesInArea(CircularAreaVO area);
		List<GridNodeData> GetSurroundingNodes(GridNodeData gridNodeData, float scanRadiusCoefficient);
		List<GridNodeData> GetSurroundingNodes(GridNodeData gridNodeData);
		Vector3 GetGridNodePosition(GridNodeData gridNodeData);
	}
}
