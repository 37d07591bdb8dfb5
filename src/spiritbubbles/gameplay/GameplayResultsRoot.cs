/*
 * Runs the results dialog. Configure sets the title, then picks one of three reward layouts from
 * two checks: whether there is a builder or coins, and whether resources were gathered. It passes
 * whether any reward layout was shown on to choose between two score layouts. The quit button
 * dismisses the dialog, and the back-button handler returns false.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {
    public class GameplayResultsRoot : AnimatedUnfoldingModalSceneRoot {
        public GameplayResultsTitlePanel titlePanel;
        public GameplayResultsScorePanel scorePanel;
        public GameplayResultsScorePanel scorePanelNoRewards;
        public GameplayResultsRewardsPanel rewardsPanel;
        public GameplayResultsRewardsPanel rewardsPanelOnlyResources;
        public GameplayResultsRewardsPanel rewardsPanelOnlyBuildersAndCoins;
        public Button quitButton;

        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }

        [Inject]
        public ICoinsShopDescriptionsConfig _coinsShopDescriptionsConfig { private get; set; }

        [Inject]
        public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }

        public override void OnPostConstruct() {
            quitButton.onClick.AddListener(HandleQuitButtonPressed);
        }

        public void Configure(GameplayResultsParameters data) {
            titlePanel.ConfigureTitleToLevel(data);

            // Rewards must be resolved first, because the score layout depends on whether a reward
            // panel was shown.
            var hasRewards = ShowRewards(data);
            ShowScore(data.score, hasRewards);
        }

        bool ShowRewards(GameplayResultsParameters data) {
            rewardsPanel.gameObject.SetActive(false);
            rewardsPanelOnlyBuildersAndCoins.gameObject.SetActive(false);
            rewardsPanelOnlyResources.gameObject.SetActive(false);

            // A builder or a coin reward counts. Resources count only when non-null and non-empty,
            // the same check the rewards panel makes. A failed level with none of these shows no
            // reward panel and falls through to the no-rewards score panel.
            var hasBuildersOrCoins = data.collectedBuilder != null || data.oneTimeRewards != null;
            var hasResources = data.gatheredResources != null && !data.gatheredResources.IsEmpty();

            if(hasBuildersOrCoins && hasResources) {
                rewardsPanel.gameObject.SetActive(true);
                rewardsPanel.ShowRewards(data);
            }
            else if(hasBuildersOrCoins) {
                rewardsPanelOnlyBuildersAndCoins.gameObject.SetActive(true);
                rewardsPanelOnlyBuildersAndCoins.ShowRewards(data);
            }
            else if(hasResources) {
                rewardsPanelOnlyResources.gameObject.SetActive(true);
                rewardsPanelOnlyResources.ShowRewards(data);
            }
            else {
                return false;
            }

            return true;
        }

        void ShowScore(int score, bool hasRewards) {
            // Both are hidden before one is shown, so a reused dialog never leaves two score
            // panels visible.
            scorePanel.gameObject.SetActive(false);
            scorePanelNoRewards.gameObject.SetActive(false);

            if(hasRewards) {
                scorePanel.gameObject.SetActive(true);
                scorePanel.ShowScore(score);
            }
            else {
                scorePanelNoRewards.gameObject.SetActive(true);
                scorePanelNoRewards.ShowScore(score);
            }
        }

        void HandleQuitButtonPressed() {
            Dismiss();
        }

        protected override bool HandleBackButton() {
            return false;
        }
    }
}
