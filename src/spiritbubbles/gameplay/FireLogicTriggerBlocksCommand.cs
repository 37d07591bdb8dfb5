using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Tells every logic trigger block of the level that a trigger happened; each counts those of
	/// its own type.
	/// </summary>
	public class FireLogicTriggerBlocksCommand : BaseCommand
	{
		[Inject] public LogicModel _logicModel { private get; set; }

		public void Execute(LogicTriggerType triggerType)
		{
			if (_logicModel.isDisabled)
			{
				return;
			}
			// A copy, as a line turned on may lead to changes of the logic.
			var triggers = new System.Collections.Generic.List<LogicTriggerBlock>(_logicModel.triggers);
			foreach (LogicTriggerBlock trigger in triggers)
			{
				trigger.Fire(triggerType);
			}
		}
	}
}
