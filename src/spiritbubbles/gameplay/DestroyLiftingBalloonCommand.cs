namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Pops a lifting balloon (hit by a bubble, spikes, a power-up, the fireball or the mine
	/// cart); what hung only on it drops.
	/// </summary>
	public class DestroyLiftingBalloonCommand : BaseNoAllocCommand
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute(LiftingBalloonData balloon)
		{
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			if (_gameplayNoAllocCommands.DestroyConnectedLiftingBalloonsCommand.Execute(balloon))
			{
				_gameplayNoAllocCommands.DropUnhingedGridNodesCommand.Execute();
			}
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}
	}
}
