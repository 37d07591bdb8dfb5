using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Shows the resources gathered so far; given a bubble caught by a cauldron, counts it first.
	/// </summary>
	public class UpdateGatheredResourcesCommand : BaseCommand
	{
		[Inject] public GatheredResourcesModel _gatheredResourcesModel { private get; set; }
		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }

		public void Execute()
		{
			ResourceCollection gatheredResources = _commandFactory.Get<CalculateGatheredResourcesCommand>().Execute();
			_gameplayUISignals.toUI.updateGatheredResources.Dispatch(gatheredResources);
		}

		public void Execute(BubbleData collectedBubble)
		{
			_gatheredResourcesModel.AddGatheredBubbles(collectedBubble.color);
			Execute();
		}
	}
}
