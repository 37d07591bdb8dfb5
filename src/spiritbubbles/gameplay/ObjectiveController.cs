/*
 * Reacts to gameplay signals about objectives. Objective updates run the model and UI commands
 * inside a begin/end state-change pair, and balloon height changes update balloon progress. A grid
 * bubble passed by the balloon is exploded with a side flame effect. Listeners are added in
 * OnPostConstruct and removed in OnDeconstruct, which must stay paired so a torn-down controller
 * receives nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ObjectiveController : BaseCommandController
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public GameplaySignals _gameplaySignals { private get; set; }
		[Inject] public IObjectiveBalloonEngine _objectiveBalloonEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_gameplaySignals.updateObjectiveSignal.AddListener(HandleUpdateObjective);
			_objectiveBalloonEngine.BalloonReachedNewHeight.AddListener(HandleBalloonReachedNewHeight);
			_objectiveBalloonEngine.BubblePassedBalloon.AddListener(HandleBubblePassedBalloon);
		}

		protected override void OnDeconstruct()
		{
			_gameplaySignals.updateObjectiveSignal.RemoveListener(HandleUpdateObjective);
			_objectiveBalloonEngine.BalloonReachedNewHeight.RemoveListener(HandleBalloonReachedNewHeight);
			_objectiveBalloonEngine.BubblePassedBalloon.RemoveListener(HandleBubblePassedBalloon);
		}

		private void HandleUpdateObjective(GameplaySignals.UpdateObjectiveSignal.Data data)
		{
			// The UI command runs after the model command, and both run between the begin and end
			// state-change commands.
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			GetCommand<UpdateObjectiveCommand>().Execute(data.type, data.amount);
			GetCommand<UpdateObjectiveUICommand>().Execute();
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private void HandleBalloonReachedNewHeight(ObjectiveBalloonData balloonData, int height)
		{
			GetCommand<UpdateObjectiveBalloonProgressCommand>().Execute(height);
		}

		void HandleBubblePassedBalloon(BubbleData bubbleData, ObjectiveBalloonData balloonData)
		{
			// Only bubbles still in the grid explode. The single-node list carries no initiator
			// position, so the explosion gets no distance delay.
			if (bubbleData.state == BubbleState.Grid)
			{
				_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(new List<GridNodeData> {bubbleData.GridNodeData}, GridNodesExplosionReason.ObjectiveObstacleCleared));
				_objectiveBalloonEngine.ShowSideFlameEffect(balloonData);
			}
		}
	}
}
