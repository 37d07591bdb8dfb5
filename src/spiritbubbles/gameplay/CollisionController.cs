using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Turns the bubble engine's collision reports into commands, each as one gameplay state
	/// change: a shot about to touch a grid bubble sets off a jumping bomb on it, snaps there and
	/// may set off its group; a falling bubble touching its colour may chain-react; bubbles a shot
	/// cannot stick to, and obstacles, wear the shot down; a bubble that touches a lifting balloon
	/// pops it.
	/// </summary>
	public class CollisionController : BaseCommandController
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_bubblesEngine.BubbleBubblePreCollidesSignal.AddListener(HandleBubbleBubblePreCollides);
			_bubblesEngine.BubbleBubbleCollidesSignal.AddListener(HandleBubbleBubbleCollides);
			_bubblesEngine.BubbleObstacleCollidesSignal.AddListener(HandleBubbleObstacleCollides);
			_bubblesEngine.BubbleLiftingBalloonCollisionSignal.AddListener(HandleBubbleLiftingBalloonCollision);
		}

		protected override void OnDeconstruct()
		{
			_bubblesEngine.BubbleBubblePreCollidesSignal.RemoveListener(HandleBubbleBubblePreCollides);
			_bubblesEngine.BubbleBubbleCollidesSignal.RemoveListener(HandleBubbleBubbleCollides);
			_bubblesEngine.BubbleObstacleCollidesSignal.RemoveListener(HandleBubbleObstacleCollides);
			_bubblesEngine.BubbleLiftingBalloonCollisionSignal.RemoveListener(HandleBubbleLiftingBalloonCollision);
		}

		/// <summary>
		/// Only a shot about to touch a grid bubble snaps; the bubbles may come in either order.
		/// </summary>
		private void HandleBubbleBubblePreCollides(BubbleData bubble, BubbleData otherBubble)
		{
			BubbleData shotBubble = bubble.state == BubbleState.Shot ? bubble : otherBubble;
			BubbleData targetBubble = shotBubble == bubble ? otherBubble : bubble;
			if (shotBubble.state != BubbleState.Shot || targetBubble.state != BubbleState.Grid)
			{
				return;
			}

			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			_gameplayNoAllocCommands.ResolveJumpingBombOnCollisionCommand.Execute(shotBubble, targetBubble);
			if (_gameplayNoAllocCommands.SnapAfterPreCollisionCommand.Execute(shotBubble, targetBubble))
			{
				_gameplayNoAllocCommands.ResolveGridExplosionCommand.Execute(shotBubble.GridNodeData, GridNodesExplosionReason.ShotToGrid);
			}
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		/// <summary>
		/// A shot that touches a grid bubble without a report beforehand snaps now.
		/// </summary>
		private void HandleBubbleBubbleCollides(BubbleData bubble, BubbleData otherBubble)
		{
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			HandleBubbleBubblePreCollides(bubble, otherBubble);
			if (bubble.state == BubbleState.Shot && otherBubble.state != BubbleState.Grid)
			{
				_gameplayNoAllocCommands.ReduceShotBubbleCollisionsCounterCommand.Execute(bubble);
			}
			if (otherBubble.state == BubbleState.Shot && bubble.state != BubbleState.Grid)
			{
				_gameplayNoAllocCommands.ReduceShotBubbleCollisionsCounterCommand.Execute(otherBubble);
			}
			_gameplayNoAllocCommands.AttachBubbleToGridIfFallingCommand.Execute(bubble, otherBubble);
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private void HandleBubbleObstacleCollides(BubbleData bubble)
		{
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			_gameplayNoAllocCommands.ReduceShotBubbleHealthCommand.Execute(bubble);
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private void HandleBubbleLiftingBalloonCollision(BubbleData bubble, LiftingBalloonData liftingBalloon)
		{
			_gameplayNoAllocCommands.DestroyLiftingBalloonCommand.Execute(liftingBalloon);
		}
	}
}
