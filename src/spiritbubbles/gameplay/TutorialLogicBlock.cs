/*
 * Setup reads the tutorial name and the input line from the config. The tutorial is shown only the
 * first time that line is seen on. _hasShown keeps later changes of the line from showing it
 * again.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Shows its tutorial once, the first time its input line turns on.
	/// </summary>
	public class TutorialLogicBlock : LogicBlock
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		private TutorialName _tutorialName;
		private bool _hasShown;

		public void Setup(TutorialLogicConfig config, LogicLineDeserializer logicLineDeserializer)
		{
			_tutorialName = config.tutorialName;
			ListenToInputLine(logicLineDeserializer.GetLogicLine(config.inputLine));
		}

		protected override void HandleInputLineChanged(LogicLine line)
		{
			if (line.IsOn && !_hasShown)
			{
				// Set before the command runs, so a nested line change cannot show it twice.
				_hasShown = true;
				_commandFactory.Get<ShowTutorialCommand>().Execute(_tutorialName);
			}
		}
	}
}
