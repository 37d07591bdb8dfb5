using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Holds a lock on the player's gameplay input (aiming, shooting, taps) while its input line is
	/// on.
	/// </summary>
	public class BlockInputSwitchBlock : LogicBlock
	{
		[Inject]
		public IGameplayInputEngine _gameplayInputEngine { private get; set; }

		private BlockGameplayInputToken _blockToken;

		public void Setup(BlockInputSwitchConfig config, LogicLineDeserializer logicLineDeserializer)
		{
			ListenToInputLine(logicLineDeserializer.GetLogicLine(config.inputLine));
		}

		protected override void HandleInputLineChanged(LogicLine line)
		{
			if (line.IsOn && _blockToken == null)
			{
				_blockToken = _gameplayInputEngine.LockInput();
			}
			else if (!line.IsOn && _blockToken != null)
			{
				_gameplayInputEngine.UnlockInput(_blockToken);
				_blockToken = null;
			}
		}
	}
}
