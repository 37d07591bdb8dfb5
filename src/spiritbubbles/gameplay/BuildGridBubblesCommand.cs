using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Creates the level's grid bubbles, each in the colour of its colour group, with its hinge
	/// when it has one; records them by config id for the build commands that follow.
	/// </summary>
	public class BuildGridBubblesCommand : BaseCommand
	{
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public BubbleColorModel _bubbleColorModel { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public IHingesEngine _hingesEngine { private get; set; }

		/// <summary>
		/// A repeated id keeps the last bubble in the map; both bubbles are built.
		/// </summary>
		public void Execute(LevelConfig levelConfig, ref Dictionary<int, BubbleData> createdBubbles)
		{
			foreach (GridBubbleConfig bubbleConfig in levelConfig.gridBubbles)
			{
				var bubble = new BubbleData
				{
					color = _bubbleColorModel.groupToColorMap[bubbleConfig.colorGroup],
					state = BubbleState.Grid
				};
				_bubblesEngine.CreateBubble(new BubblesEngine.GridBubbleVO(bubble, bubbleConfig.gridX, bubbleConfig.gridY));
				_levelModel.gridNodeList.Add(bubble.GridNodeData);

				// The hinge is placed on the bubble's view, so it is made after the bubble.
				if (bubbleConfig.hingeType != HingeType.None)
				{
					var hinge = new HingeData
					{
						hingeType = bubbleConfig.hingeType,
						connectedBubble = bubble
					};
					bubble.hinge = hinge;
					_hingesEngine.Create(hinge);
					_levelModel.hingeDataList.Add(hinge);
				}

				createdBubbles[bubbleConfig.id] = bubble;
			}
		}
	}
}
