/*
 * Handles grid nodes that reach the level's bottom sensor. A node still connected to others is
 * dropped, and its bubble, if any, falls through. The listener is added in OnPostConstruct and
 * removed in OnDeconstruct.
 */
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public class LevelBottomSensorController : BaseController
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }

		protected override void OnPostConstruct()
		{
			_levelBottomSensorEngine.GridNodeTriggerSignal.AddListener(HandleGridNodeTrigger);
		}

		protected override void OnDeconstruct()
		{
			_levelBottomSensorEngine.GridNodeTriggerSignal.RemoveListener(HandleGridNodeTrigger);
		}

		private void HandleGridNodeTrigger(GridNodeData gridNode)
		{
			// Nodes that are no longer connected are ignored.
			if (gridNode.IsConnectedToOtherNodes)
			{
				// Each trigger allocates a new one-element list for the command.
				_gameplayNoAllocCommands.DropGridNodesCommand.Execute(new List<GridNodeData> { gridNode });

				// A grid node can exist without a bubble.
				if (gridNode.BubbleData != null)
				{
					_bubblesEngine.MakeBubbleFallThrough(gridNode.BubbleData);
				}
			}
		}
	}
}
