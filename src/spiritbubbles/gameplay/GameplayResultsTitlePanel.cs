/*
 * Sets the results title icon from the objective type and, when start parameters exist, the header
 * text with the level number taken from the tier path.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay {
    public class GameplayResultsTitlePanel : MonoBehaviour {
        public Image objectiveIcon;
        public TextMeshProUGUI titleLabel;
        public ObjectiveDescriptionsConfig objectiveDescriptionsConfig;

        public void ConfigureTitleToLevel(GameplayResultsParameters data) {
            objectiveIcon.sprite = objectiveDescriptionsConfig.GetConfig(data.objectiveResults.objectiveType).menuIcon;

            // Without start parameters the title text keeps its previous content.
            if(data.startParameters != null) {
                titleLabel.text = L.Format(LocaKeys.GAMEPLAY_results_dialog_header, data.startParameters.tierPath.nodePath.level);
            }
        }
    }
}
