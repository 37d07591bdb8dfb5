/*
 * Builds the physics-culling lists at level start. Ropes and grid nodes from the level model are
 * copied, sorted by initial Y in ascending order and placed in new linked lists on
 * PhysicsCullingModel. Each item keeps its own list node so it can later be removed without a
 * search. Every grid node is then marked culled.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class InitializeCullingCommand : BaseCommand
	{
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public PhysicsCullingModel _physicsCullingModel { private get; set; }
		[Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }
		
		public void Execute()
		{
			List<RopeData> sortedRopes = new List<RopeData>(_levelModel.ropeList);
			// List.Sort is not stable, so items with equal initial Y may come out in any order.
			sortedRopes.Sort((r1, r2) => r1.physicsCullingInfo.initialYPos.CompareTo(r2.physicsCullingInfo.initialYPos));
			
			_physicsCullingModel.sortedCulledRopesList = new LinkedList<RopeData>();
			foreach(RopeData rope in sortedRopes)
			{
				rope.physicsCullingInfo.cullingListNode = _physicsCullingModel.sortedCulledRopesList.AddLast(rope);
			}

			List<GridNodeData> sortedGridNodes = new List<GridNodeData>(_levelModel.gridNodeList);
			sortedGridNodes.Sort((g1, g2) => g1.physicsCullingInfo.initialYPos.CompareTo(g2.physicsCullingInfo.initialYPos));
			
			_physicsCullingModel.sortedCulledGridNodesList = new LinkedList<GridNodeData>();
			foreach(GridNodeData gridNode in sortedGridNodes)
			{
				gridNode.physicsCullingInfo.cullingListNode = _physicsCullingModel.sortedCulledGridNodesList.AddLast(gridNode);
			}

			CullPhysicsForAllGridNodes();			
		}

		void CullPhysicsForAllGridNodes()
		{
			foreach(var gridNode in _levelModel.gridNodeList)
			{
				_gridNodeEngine.SetIsCulled(gridNode, true);
			}
		}
	}
}
