using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The grid nodes' links and places. Nodes are found through their colliders, so a culled node
	/// is found by none of the queries; only nodes in the grid are found (not dropped, and for a
	/// bubble, set up as a grid bubble).
	/// </summary>
	public class GridNodeEngine : BaseEngine, IGridNodeEngine
	{
		public struct ConnectNodesVO
		{
			public GridNodeData node1;
			public GridNodeData node2;
		}

		/// <summary>
		/// How far around a node's centre the colliders of its neighbours are looked for, unless
		/// the node's object scans with a radius of its own (IAdjacentNodeScanner); with the
		/// bubbles' collision radius, 0.75 reaches the six neighbours a cell away and none of the
		/// cells beyond.
		/// </summary>
		public float scanRadius = 0.75f;

		public void ConnectNodes(List<ConnectNodesVO> connections)
		{
			for (int i = 0; i < connections.Count; i++)
			{
				ConnectNodes(connections[i].node1, connections[i].node2);
			}
		}

		/// <summary>
		/// Makes the two nodes each other's adjacent nodes; a pair already linked stays linked
		/// once.
		/// </summary>
		public void ConnectNodes(GridNodeData node1, GridNodeData node2)
		{
			if (node1 == node2)
			{
				return;
			}
			if (!node1.adjacentNodes.Contains(node2))
			{
				node1.adjacentNodes.Add(node2);
			}
			if (!node2.adjacentNodes.Contains(node1))
			{
				node2.adjacentNodes.Add(node1);
			}
		}

		/// <summary>
		/// Unlinks the node from all its adjacent nodes.
		/// </summary>
		public void DisconnectNode(GridNodeData gridNodeData)
		{
			foreach (var adjacentNode in gridNodeData.adjacentNodes)
			{
				adjacentNode.adjacentNodes.RemoveAll(node => node == gridNodeData);
			}
			gridNodeData.adjacentNodes.Clear();
		}

		public void SetIsCulled(GridNodeData gridNodeData, bool isCulled)
		{
			var behaviour = GetBehaviourFromData<GridNodeBehaviour>(gridNodeData);
			if (behaviour != null)
			{
				behaviour.SetIsCulled(isCulled);
			}
		}

		public List<GridNodeData> FindGridNodesInArea(CircularAreaVO area)
		{
			return FindGridNodes(area.center, area.radius, null);
		}

		public List<GridNodeData> GetSurroundingNodes(GridNodeData gridNodeData, float scanRadiusCoefficient)
		{
			var behaviour = GetBehaviourFromData<GridNodeBehaviour>(gridNodeData);
			var scanner = behaviour.GetComponent<IAdjacentNodeScanner>();
			float radius = scanner != null ? scanner.GetAdjacentNodeScanRadius() : scanRadius;
			return FindGridNodes(behaviour.transform.position, radius * scanRadiusCoefficient, gridNodeData);
		}

		public List<GridNodeData> GetSurroundingNodes(GridNodeData gridNodeData)
		{
			return FindGridNodes(GetGridNodePosition(gridNodeData), scanRadius, gridNodeData);
		}

		public Vector3 GetGridNodePosition(GridNodeData gridNodeData)
		{
			return GetBehaviourFromData<GridNodeBehaviour>(gridNodeData).transform.position;
		}

		/// <summary>
		/// The grid nodes whose colliders reach into the circle, each once, but the one left out.
		/// </summary>
		private static List<GridNodeData> FindGridNodes(Vector2 center, float radius, GridNodeData excluded)
		{
			var nodes = new List<GridNodeData>();
			foreach (var nodeCollider in Physics2D.OverlapCircleAll(center, radius))
			{
				if (!TagsHelper.IsConnectableToGrid(nodeCollider.tag))
				{
					continue;
				}
				var nodeBehaviour = nodeCollider.GetComponent<GridNodeBehaviour>();
				if (nodeBehaviour == null)
				{
					continue;
				}
				var node = nodeBehaviour.data;
				if (node == null || node == excluded || node.isDropped || nodes.Contains(node))
				{
					continue;
				}
				var bubble = nodeCollider.GetComponent<BubbleBehaviour>();
				if (bubble != null && bubble.physicsState != BubbleState.Grid)
				{
					continue;
				}
				nodes.Add(node);
			}
			return nodes;
		}
	}
}
