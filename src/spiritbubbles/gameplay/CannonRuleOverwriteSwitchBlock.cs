using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// While its input line is on, its cannon rule is stacked on top of the cannon's rules, so the
	/// bubbles loaded from then on follow it; when the line turns off the rule is taken out again.
	/// </summary>
	public class CannonRuleOverwriteSwitchBlock : LogicBlock
	{
		[Inject]
		public CannonModel _cannonModel { private get; set; }

		[Inject]
		public BubbleColorModel _bubbleColorModel { private get; set; }

		private CannonRuleConfig _cannonRuleConfig;
		private CannonRule _stackedRule;

		public void Setup(CannonRuleOverwriteSwitchConfig config, LogicLineDeserializer logicLineDeserializer)
		{
			_cannonRuleConfig = config.cannonRule;
			ListenToInputLine(logicLineDeserializer.GetLogicLine(config.inputLine));
		}

		protected override void HandleInputLineChanged(LogicLine line)
		{
			if (line.IsOn && _stackedRule == null)
			{
				_stackedRule = new CannonRule(_cannonRuleConfig, _bubbleColorModel.groupToColorMap);
				_cannonModel.StackCannonRule(_stackedRule);
			}
			else if (!line.IsOn && _stackedRule != null)
			{
				_cannonModel.RemoveCannonRule(_stackedRule);
				_stackedRule = null;
			}
		}
	}
}
