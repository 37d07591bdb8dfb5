using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Builds the lifting balloons, each tied to the grid bubbles it names: the balloon lists their
	/// grid nodes, and each of those nodes lists the balloon.
	/// </summary>
	public class BuildLiftingBalloonsCommand : BaseCommand
	{
		[Inject]
		public ILiftingBalloonEngine _liftingBalloonEngine { private get; set; }

		/// <summary>
		/// A bubble id that was not built is logged and left out.
		/// </summary>
		public void Execute(LevelConfig levelConfig, Dictionary<int, BubbleData> createdBubbles)
		{
			foreach (LiftingBalloonConfig balloonConfig in levelConfig.liftingBalloons)
			{
				var balloonData = new LiftingBalloonData();
				foreach (int bubbleRef in balloonConfig.bubbleRefs)
				{
					BubbleData bubble;
					if (!createdBubbles.TryGetValue(bubbleRef, out bubble))
					{
						SBDebug.LogError("Lifting balloon names a missing bubble", bubbleRef.ToString());
						continue;
					}
					GridNodeData gridNode = bubble.GridNodeData;
					if (!balloonData.connectedGridNodes.Contains(gridNode))
					{
						balloonData.connectedGridNodes.Add(gridNode);
						gridNode.attachedLiftingBalloons.Add(balloonData);
					}
				}

				_liftingBalloonEngine.CreateBalloon(new LiftingBalloonEngine.CreateBalloonVO
				{
					data = balloonData,
					config = balloonConfig
				});
			}
		}
	}
}
