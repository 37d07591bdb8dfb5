namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A new shot starts a new chain. If the shot before exploded nothing (its chain stayed at 0),
	/// the combo is broken as well.
	/// </summary>
	public class UpdateScoreOnShotCommand : BaseNoAllocCommand
	{
		[Inject] public ScoreModel _scoreModel { private get; set; }
		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }

		public void Execute()
		{
			if (_scoreModel.chain == 0 && _scoreModel.combo > 0)
			{
				_scoreModel.combo = 0;
				_gameplayUISignals.toUI.updateScoreCombo.Dispatch(_scoreModel.CurrentComboMultiplier);
			}
			_scoreModel.chain = 0;
			_gameplayUISignals.toUI.updateScoreChain.Dispatch(_scoreModel.ChainIndex);
		}
	}
}
