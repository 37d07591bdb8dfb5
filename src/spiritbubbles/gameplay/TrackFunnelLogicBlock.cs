/*
 * Setup reads the funnel step and the input line from the config. After that, every change of that
 * line is checked. The step is tracked the first time the line is on, and _hasTracked keeps any
 * later on/off changes from tracking it again.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Tracks its funnel step once, the first time its input line turns on.
	/// </summary>
	public class TrackFunnelLogicBlock : LogicBlock
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		private FunnelStep _funnelStep;
		private bool _hasTracked;

		public void Setup(TrackFunnelLogicConfig config, LogicLineDeserializer logicLineDeserializer)
		{
			_funnelStep = config.funnelStep;
			ListenToInputLine(logicLineDeserializer.GetLogicLine(config.inputLine));
		}

		protected override void HandleInputLineChanged(LogicLine line)
		{
			if (line.IsOn && !_hasTracked)
			{
				// The flag is set before the command runs, so a line change during tracking cannot
				// track twice.
				_hasTracked = true;
				_commandFactory.Get<TrackFunnelCommand>().Execute(_funnelStep);
			}
		}
	}
}
