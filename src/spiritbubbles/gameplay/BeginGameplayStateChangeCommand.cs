namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Opens a gameplay state change. Brackets nest; only the outermost
	/// EndGameplayStateChangeCommand reports the change.
	/// </summary>
	public class BeginGameplayStateChangeCommand : BaseNoAllocCommand
	{
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }

		public void Execute()
		{
			_gameplayStateModel.stateChangeDepth++;
		}
	}
}
