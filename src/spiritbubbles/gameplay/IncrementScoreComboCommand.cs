namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Counts one more shot in a row that exploded bubbles; the combo multiplier grows with it.
	/// UpdateScoreOnShotCommand resets the combo after a shot that exploded nothing.
	/// </summary>
	public class IncrementScoreComboCommand : BaseNoAllocCommand
	{
		[Inject] public ScoreModel _scoreModel { private get; set; }
		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }

		public void Execute()
		{
			_scoreModel.combo++;
			_gameplayUISignals.toUI.updateScoreCombo.Dispatch(_scoreModel.CurrentComboMultiplier);
		}
	}
}
