/*
 * Fills the pause panel's labels. It sets the objective icon and a verb-plus-goal text, the level
 * number, and the stage as the tier out of a fixed three; the stage panel is shown only when tiers
 * apply.
 */
using TMPro;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayPausePanelView : MonoBehaviour
	{
		/// <summary>
		/// Used as the "of y" value in the stage label.
		/// </summary>
		private const int NUM_TIERS = 3;

		public Button quitButton;
		public Button restartButton;
		public Button continueButton;
		public TextMeshProUGUI levelNumberText;
		public TextMeshProUGUI stageNumberText;
		public TextMeshProUGUI objectiveText;
		public Image objectiveIcon;
		public ObjectiveDescriptionsConfig objectiveDescriptionsConfig;
		public Toggle musicToggle;
		public Toggle sfxToggle;
		public GameObject stagePanel;

		public void SetLevelObjective(ObjectiveType objectiveType, int goal)
		{
			objectiveIcon.sprite = objectiveDescriptionsConfig.GetConfig(objectiveType).progressBarIcon;
			objectiveText.text = string.Format("{0} {1}", LocalizationHelpers.GetObjectiveVerb(objectiveType), LocalizationHelpers.GetObjectiveGoal(objectiveType, goal));
		}

		public void SetupLabel( TierPath path, bool showTiers )
		{
			levelNumberText.text = path.nodePath.level.ToString();
			stagePanel.gameObject.SetActive( showTiers );
			// The text is set even when the stage panel is hidden; for tier 2 the label is
			// formatted with 2 and 3.
			stageNumberText.text = L.Format( LocaKeys.GENERAL_x_of_y_label, path.tier, NUM_TIERS );
		}
		
	}
}
