using TMPro;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The hint shown during the level overview that a tap speeds it up.
	/// </summary>
	public class GameplayScrollSkipDialogRoot : SceneRoot
	{
		public TextMeshProUGUI tapToSpeedUpLabel;

		public override void OnPostConstruct()
		{
			tapToSpeedUpLabel.text = L.Format(LocaKeys.GAMEPLAY_tap_to_speed_up);
			Hide();
		}

		public void Show()
		{
			tapToSpeedUpLabel.gameObject.SetActive(true);
		}

		public void Hide()
		{
			tapToSpeedUpLabel.gameObject.SetActive(false);
		}
	}
}
