using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Counts each falling bubble caught by a cauldron towards the level's resources and shows
	/// them.
	/// </summary>
	public class GatheredResourcesController : BaseCommandController
	{
		[Inject] public ICauldronsEngine _cauldronsEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_cauldronsEngine.BubbleCollectedSignal.AddListener(HandleBubbleCollected);
		}

		protected override void OnDeconstruct()
		{
			_cauldronsEngine.BubbleCollectedSignal.RemoveListener(HandleBubbleCollected);
		}

		private void HandleBubbleCollected(BubbleData bubble)
		{
			if (bubble.state == BubbleState.Falling)
			{
				GetCommand<UpdateGatheredResourcesCommand>().Execute(bubble);
			}
		}
	}
}
