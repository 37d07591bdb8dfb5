using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Sets up the cannon for the level: its shots and the level's cannon rule at the bottom of
	/// the rule stack. The bubbles are loaded when the level starts (LoadCannonCommand).
	/// </summary>
	public class BuildCannonCommand : BaseCommand
	{
		[Inject] public CannonModel _cannonModel { private get; set; }
		[Inject] public BubbleColorModel _bubbleColorModel { private get; set; }
		[Inject] public ICannonEngine _cannonEngine { private get; set; }

		public void Execute(LevelConfig levelConfig)
		{
			_cannonModel.numberOfShotsFromLevelConfig = levelConfig.numberOfShots;
			_cannonModel.shotsLeft = levelConfig.numberOfShots;
			_cannonModel.shotsFired = 0;
			_cannonModel.currentBubble = null;
			_cannonModel.nextBubble = null;
			_cannonModel.StackCannonRule(new CannonRule(levelConfig.cannonRule, _bubbleColorModel.groupToColorMap));
			_cannonEngine.SetShotsLeftDisplay(_cannonModel.shotsLeft);
		}
	}
}
