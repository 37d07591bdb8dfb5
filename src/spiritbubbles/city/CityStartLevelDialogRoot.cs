/*
 * A modal dialog shown before a level starts. It displays the level number, the objective icon,
 * per-tier coin and builder rewards, and the resource rewards, and it resolves with Close or
 * Start. OnPostConstruct wires the buttons, and the caller then passes a Data value to Configure.
 * Configure fills everything from Data first, then lets SetupForTutorial overwrite the rewards
 * panel and hide resource rewards while the matching features are still locked. The back button
 * behaves exactly like the close button.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city
{
    public class CityStartLevelDialogRoot : AnimatedUnfoldingModalSceneRoot<CityStartLevelDialogRoot.UserAction>
    {
        public enum UserAction
        {
            Close,
            Start
        }

        /// <summary>
        /// The injector uses the public setters, while the private getters keep these services
        /// readable only inside the dialog.
        /// </summary>
        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IResourceDescriptionConfig _resourceDescriptionConfig { private get; set; }

        [Inject]
        public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        public TextMeshProUGUI titleLabel;

        public TextMeshProUGUI CI_levelToLaunchLabel;

        public ObjectiveDescriptionsConfig objectiveDescriptionsConfig;
        public Image objectiveIcon;

        public Button closeButton;
        public Button playButton;

        public EpisodeRewardsPanel rewardsPanel;
        public GameObject resourceRewardsPanel;
        public ResourceListPanel resourceRewardsList;

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener(HandleCloseButtonClicked);
            playButton.onClick.AddListener(HandlePlayButtonClicked);
        }

        private void HandleCloseButtonClicked()
        {
            Dismiss(UserAction.Close);
        }

        private void HandlePlayButtonClicked()
        {
            Dismiss(UserAction.Start);
        }

        public void Configure(Data data)
        {
            // The displayed number comes from the node path resolved against the current city
            // config, not from the path's level field directly.
            titleLabel.text = L.Format(LocaKeys.CITY_start_level_level_label, LevelNodeNameHelper.GetNumber(data.nodePath, _cityModel.cityConfig));
            // GetConfig throws when the objective has no description, so every objective a level
            // can use must be listed in that asset.
            objectiveIcon.sprite = objectiveDescriptionsConfig.GetConfig(data.objective).menuIcon;

            rewardsPanel.Configure(data.oneTimeRewards, data.buildersPresence, data.currentTier, data.areAllTiersBeaten);

            // The panel is hidden when there are no resource reward types, but the list is still
            // updated with the empty collection.
            resourceRewardsPanel.SetActive(data.resourceRewardTypes.Count > 0);
            resourceRewardsList.UpdateWithResourceTypes(data.resourceRewardTypes, _resourceDescriptionConfig);

            // This must run after the normal setup above, because it reconfigures the same rewards
            // panel and resource panel and would otherwise be overwritten.
            SetupForTutorial(data);

            // The label is hidden first. Because CI_ShowLevelToLaunchName is marked Conditional,
            // the call below is compiled away unless SPIRIT_BUBBLES_CI is defined, so the label
            // stays hidden in other builds.
            CI_levelToLaunchLabel.gameObject.SetActive(false);
            CI_ShowLevelToLaunchName(data.CI_levelToLaunchName);
        }

        private void SetupForTutorial(Data data)
        {
            //Tutorial: First level is a special tutorial level, enable only coins reward on the first tier
            if (!_userDataModel.progress.IsFeatureUnlocked(GameFeatureType.MultipleTiers))
            {
                var onlyFirstTierRewards = new List<LevelTierRewards>();
                // This reads index 0, so the level must have at least one tier of rewards.
                onlyFirstTierRewards.Add(data.oneTimeRewards[0]);

                // An empty dictionary means no tier has a builder, so the single row shows no
                // builder icon.
                var buildersPresenceForTierProgress = new Dictionary<int, BuilderTierConfig>();
                int currentTier = 1;
                // This reduces progress to one tier. If data.currentTier is 2 or more, the first
                // tier is done: the flag is true and the row shows CurrentBeaten. If
                // data.currentTier is 1, the row shows CurrentNotBeaten.
                bool areAllTiersBeaten = data.currentTier > 1;
                rewardsPanel.Configure(onlyFirstTierRewards, buildersPresenceForTierProgress, currentTier, areAllTiersBeaten);
            }

            //Tutorial: Hide resource rewards before "resource collection" in tutorial
            if (!_userDataModel.progress.IsFeatureUnlocked(GameFeatureType.ResourceCollection))
            {
                resourceRewardsPanel.gameObject.SetActive(false);
            }
        }

        [Conditional("SPIRIT_BUBBLES_CI")]
        private void CI_ShowLevelToLaunchName(string levelName)
        {
            CI_levelToLaunchLabel.gameObject.SetActive(true);
            CI_levelToLaunchLabel.text = $"Will launch: {levelName}";
        }

        /// <summary>
        /// A back press goes through the same path as the close button, so the dialog resolves with
        /// Close.
        /// </summary>
        protected override bool HandleBackButton()
        {
            HandleCloseButtonClicked();

            return true;
        }

        public struct Data
        {
            public NodePath nodePath;
            public ObjectiveType objective;
            public int currentTier;
            public bool areAllTiersBeaten;
            /// <summary>
            /// There is one entry per tier, in order. Index 0 is tier 1, which is how
            /// EpisodeRewardsPanel numbers the rows.
            /// </summary>
            public List<LevelTierRewards> oneTimeRewards;
            public List<Resource.Type> resourceRewardTypes;

            //BuilderPresence:
            public Dictionary<int, BuilderTierConfig> buildersPresence; //Key: int, tier of the level in which the building is built

            //Only for CI
            public string CI_levelToLaunchName;
        }
    }
}
