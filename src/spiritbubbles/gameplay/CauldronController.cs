using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A falling bubble caught by a cauldron leaves play. (What it gathers is counted by
	/// GatheredResourcesController, and what it gives the companion by CompanionController.)
	/// </summary>
	public class CauldronController : BaseCommandController
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public ICauldronsEngine _cauldronsEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_cauldronsEngine.BubbleCollectedSignal.AddListener(HandleBubbleCollected);
		}

		protected override void OnDeconstruct()
		{
			_cauldronsEngine.BubbleCollectedSignal.RemoveListener(HandleBubbleCollected);
		}

		private void HandleBubbleCollected(BubbleData bubble)
		{
			if (bubble.state != BubbleState.Falling)
			{
				return;
			}
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			_gameplayNoAllocCommands.RemoveGridNodesCommand.Execute(new List<GridNodeData> { bubble.GridNodeData });
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}
	}
}
