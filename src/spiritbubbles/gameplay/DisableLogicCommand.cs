using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Turns the level's logic off (for the fireworks at the end): the blocks ignore their
	/// triggers and lines from then on.
	/// </summary>
	public class DisableLogicCommand : BaseCommand
	{
		[Inject] public LogicModel _logicModel { private get; set; }

		public void Execute()
		{
			_logicModel.isDisabled = true;
		}
	}
}
