using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Swaps the cannon's current and next bubble, unless the level disables swapping or there
	/// is no next bubble.
	/// </summary>
	public class SwapCannonBubblesCommand : BaseCommand
	{
		[Inject] public CannonModel _cannonModel { private get; set; }
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public ICannonEngine _cannonEngine { private get; set; }

		public void Execute()
		{
			if (_levelModel.levelFeatureOverrides != null && _levelModel.levelFeatureOverrides.IsSet(LevelFeatureOverride.DisableSwapBubbles))
			{
				return;
			}
			if (_cannonModel.currentBubble == null || _cannonModel.nextBubble == null)
			{
				return;
			}
			CannonBubbleData nextBubble = _cannonModel.nextBubble;
			_cannonModel.nextBubble = _cannonModel.currentBubble;
			_cannonModel.currentBubble = nextBubble;
			_cannonEngine.Swap(_cannonModel.currentBubble, _cannonModel.nextBubble);
		}
	}
}
