/*
 * On each late update, when the level's culling top Y has risen above the highest value seen so
 * far, unculls every rope and grid node whose initial Y is at or below that line. Both culled
 * lists are consumed from the front and the scan stops at the first entry above the line, so it
 * relies on them being ordered by initial Y ascending. Unculling a grid node also unculls each
 * rope attached to it. The late-update listener is added on construction and removed on
 * deconstruction.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class PhysicsCullingController : BaseController
	{
		/// <summary>
		/// Starts at the lowest float so the first update always processes; it only rises, so
		/// scrolling back down never reprocesses anything.
		/// </summary>
		private float lastCullingTopY = float.MinValue;
		[Inject]
		public IGridNodeEngine _gridNodeEngine { private get; set; }

		[Inject]
		public IRopesEngine _ropesEngine { private get; set; }

		[Inject]
		public IUpdateEngine _updateEngine { private get; set; }

		[Inject]
		public LevelScrollModel _levelScrollModel { private get; set; }

		[Inject]
		public PhysicsCullingModel _physicsCullingModel { private get; set; }

		protected override void OnPostConstruct()
		{
			_updateEngine.LateUpdateSignal.AddListener(HandleLateUpdate);
		}

		protected override void OnDeconstruct()
		{
			_updateEngine.LateUpdateSignal.RemoveListener(HandleLateUpdate);
		}

		private void HandleLateUpdate(float dt)
		{
			float newTopY = _levelScrollModel.currentCullingTopY;
			// Example: last top 10 and new top 12 unculls entries with initial Y up to 12; a new
			// top of 8 does nothing.
			if ( newTopY > lastCullingTopY )
			{
				lastCullingTopY = newTopY;
				ProcessRopes();
				ProcessGridNodes();
			}
		}

		private void ProcessRopes()
		{
			while (_physicsCullingModel.sortedCulledRopesList.Count > 0)
			{
				LinkedListNode<RopeData> firstNode = _physicsCullingModel.sortedCulledRopesList.First;
				// Entries behind the first one lie at or above it, so once it is above the line
				// the rest are too.
				if (firstNode.Value.physicsCullingInfo.initialYPos <= lastCullingTopY )
				{
					_ropesEngine.UncullRope(firstNode.Value);
					_physicsCullingModel.sortedCulledRopesList.RemoveFirst();
				}
				else
				{
					break;
				}
			}
		}

		private void ProcessGridNodes()
		{
			while (_physicsCullingModel.sortedCulledGridNodesList.Count > 0)
			{
				LinkedListNode<GridNodeData> firstNode = _physicsCullingModel.sortedCulledGridNodesList.First;
				if (firstNode.Value.physicsCullingInfo.initialYPos <= lastCullingTopY)
				{
					UncullGridNode(firstNode.Value);
					_physicsCullingModel.sortedCulledGridNodesList.RemoveFirst();
				}
				else
				{
					break;
				}
			}
		}

		private void UncullGridNode(GridNodeData gridNode)
		{
			_gridNodeEngine.SetIsCulled(gridNode, false);
			foreach (RopeData rope in gridNode.attachedRopes)
			{
				_ropesEngine.UncullRope(rope);
			}
		}
	}
}
