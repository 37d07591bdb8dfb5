using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Fires the cannon's current bubble as asked by the cannon engine: a shot is used up, the
	/// bubble flies off as the shot in flight, and the cannon loads again.
	/// </summary>
	public class ShootBubbleCommand : BaseNoAllocCommand
	{
		/// <summary>
		/// A shot bubble dissolves on this many obstacle hits.
		/// </summary>
		public const int SHOT_BUBBLE_LIVES = 6;

		/// <summary>
		/// A shot bubble dissolves on this many collisions with bubbles it cannot stick to.
		/// </summary>
		public const int SHOT_BUBBLE_COLLISIONS = 3;

		[Inject] public CannonModel _cannonModel { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public ICannonEngine _cannonEngine { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute(CannonEngine.ShootBubbleVO shootBubbleVO)
		{
			CannonBubbleData cannonBubble = _cannonModel.currentBubble;
			if (cannonBubble == null || _cannonModel.IsOutOfShots)
			{
				return;
			}

			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			_cannonModel.currentBubble = null;
			_cannonModel.shotsLeft--;
			_cannonModel.shotsFired++;

			var shotBubble = new BubbleData
			{
				color = cannonBubble.color,
				state = BubbleState.Shot,
				livesLeft = SHOT_BUBBLE_LIVES,
				collisionsCounter = SHOT_BUBBLE_COLLISIONS
			};
			_cannonEngine.RemoveCurrentBubble(cannonBubble);
			_bubblesEngine.ShootBubble(shotBubble, shootBubbleVO.angle, shootBubbleVO.startPosition);
			_gameplayStateModel.activeShotBubble = shotBubble;
			_gameplayStateModel.isDirty = true;

			_gameplayNoAllocCommands.UpdateScoreOnShotCommand.Execute();
			_commandFactory.Get<FireLogicTriggerBlocksCommand>().Execute(LogicTriggerType.CannonShot);
			_gameplayNoAllocCommands.LoadCannonCommand.Execute();
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}
	}
}
