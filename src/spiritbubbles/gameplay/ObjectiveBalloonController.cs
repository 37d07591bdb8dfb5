/*
 * Listens for the level-bottom sensor's balloon signal and asks the balloon engine to let that
 * balloon escape the bottom, which sets its current height as a floor. The listener is added in
 * OnPostConstruct and removed in OnDeconstruct, so the two must stay paired.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {
	public class ObjectiveBalloonController : BaseController {
		[Inject] public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }
		[Inject] public IObjectiveBalloonEngine _objectiveBalloonEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_levelBottomSensorEngine.ObjectiveBalloonTriggerSignal.AddListener(HandleObjectiveBalloonEntersLevelBottom);
		}

		protected override void OnDeconstruct()
		{
			_levelBottomSensorEngine.ObjectiveBalloonTriggerSignal.RemoveListener(HandleObjectiveBalloonEntersLevelBottom);
		}

		private void HandleObjectiveBalloonEntersLevelBottom(ObjectiveBalloonData objectiveBalloon)
		{
			_objectiveBalloonEngine.EscapeLevelBottom(objectiveBalloon);
		}
	}
}
