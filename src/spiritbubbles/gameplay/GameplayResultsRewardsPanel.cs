/*
 * Fills a rewards panel from the results parameters. The builder and coin sections are shown or
 * hidden by whether their data is present, and the resource list is refreshed only when resources
 * were gathered. A section whose panel reference is unassigned is skipped, so one component serves
 * layouts that lack some sections.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay {
    public class GameplayResultsRewardsPanel : MonoBehaviour {
        [Space]
        public GameObject builderPanel;

        public Image builderImage;
        public TextMeshProUGUI builderLabel;

        public BuilderDescriptionsConfig buidlerDescriptionsConfig;

        [Space]
        public GameObject coinsPanel;

        public TextMeshProUGUI coinsLabel;

        [Space]
        public ResourceListPanel resourceListPanel;

        public ResourceDescriptionConfig resourceDescriptionConfig;

        public void ShowRewards(GameplayResultsParameters data) {
            if(builderPanel != null) {
                var hasBuilder = data.collectedBuilder != null;
                builderPanel.SetActive(hasBuilder);

                if(hasBuilder) {
                    builderImage.sprite = buidlerDescriptionsConfig.GetDescriptionForType(data.collectedBuilder.type).icon;
                    // The label always shows a count of one, since the results hold a single
                    // builder field.
                    builderLabel.text = L.Format(LocaKeys.GENERAL_x_label, 1);
                }
            }

            if(coinsPanel != null) {
                var hasCoins = data.oneTimeRewards != null;
                coinsPanel.SetActive(hasCoins);

                if(hasCoins) {
                    coinsLabel.text = L.FormatNumber(data.oneTimeRewards.coins);
                }
            }

            // Nothing is cleared when resources are absent, so the list keeps its earlier content.
            if(data.gatheredResources != null && !data.gatheredResources.IsEmpty()) {
                resourceListPanel.UpdateWithResources(data.gatheredResources, resourceDescriptionConfig);
            }
        }
    }
}
