/*
 * One row of the start-level rewards panel. Configure shows the row and then sets the lock and
 * checkmark from the state. It styles the background, arrow and coin label by whether the row is
 * the current tier, and then picks normal or faded coin and builder icons by whether the tier is
 * beaten. The tier label, lock icon, arrow and background are null-checked, so a row prefab may
 * leave them out. The coins label, checkmark, coin icon and builder icon must be assigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// UI element to represent a panel in the city "start-level dialog".
    /// The panel will have a tier index and list of tier rewards to show.
    /// </summary>
    public class EpisodeRewardsPanelEntry : MonoBehaviour
    {
        public TextMeshProUGUI tierLabel;
        public Image backgroundImage;

        public Image coinIcon;
        public TextMeshProUGUI coinsLabel;

        public Image builderIcon;

        public Image thisLevelArrow;

        public GameObject checkmarkIcon;
        public GameObject lockIcon;

        /// <summary>
        /// Everything a row needs arrives through this struct, including the description assets and
        /// styling, so rows hold no references of their own to those assets.
        /// </summary>
        public struct Data
        {
            public int tier;
            public LevelTierRewards rewards;
            public BuilderTierConfig builderReward;
            public State state;
            public bool isFirst;
            public BuilderDescriptionsConfig builderDescriptions;
            public CoinsShopDescriptionsConfig coinDescriptions;
            public EpisodeRewardsPanelEntryConfig entryConfig;
        }

        /// <summary>
        /// Current and Passed describe the row's position relative to the current tier, and Beaten
        /// and Locked describe progress. CurrentNotBeaten is the only state that shows neither a
        /// checkmark nor a lock.
        /// </summary>
        public enum State
        {
            PassedBeaten,
            CurrentNotBeaten,
            CurrentBeaten,
            Locked
        }

        public void Configure(Data data)
        {
            // Reactivates the row, because Hide may have turned it off for an earlier level with
            // more tiers.
            gameObject.SetActive(true);
            if (tierLabel != null)
            {
                // Tier 2, for example, is shown as "2.".
                tierLabel.text = $"{data.tier}.";
            }

            if (lockIcon != null)
            {
                lockIcon.gameObject.SetActive(data.state == State.Locked);
            }

            // Both beaten states show the checkmark. Locked shows only the lock, and
            // CurrentNotBeaten shows neither.
            checkmarkIcon.gameObject.SetActive(data.state == State.PassedBeaten || data.state == State.CurrentBeaten);

            ConfigureArrowAndColors(data);

            ConfigureRewardsIconsAndLabel(data);
        }

        private void ConfigureArrowAndColors(Data data)
        {
            bool pointTowardsPrevLevel = !data.isFirst; //If not first element of the list of panels, show the arrow pointing to next

            if (thisLevelArrow != null)
            {
                thisLevelArrow.gameObject.SetActive(pointTowardsPrevLevel);
            }

            // Both current states share one style whether beaten or not. Locked and PassedBeaten
            // rows get the other style.
            if (data.state == State.CurrentBeaten || data.state == State.CurrentNotBeaten)
            {
                if (backgroundImage != null)
                {
                    backgroundImage.sprite = data.entryConfig.currentTierBGSprite;
                }
                coinsLabel.fontSharedMaterial = data.entryConfig.currentTierFontMaterial;
                coinsLabel.color = data.entryConfig.currentTierFontColor;

                // The arrow sprite is only set when the arrow is shown, so the first row never
                // reads the arrow sprites.
                if (pointTowardsPrevLevel && thisLevelArrow != null)
                {
                    thisLevelArrow.sprite = data.entryConfig.currentTierArrowSprite;
                }
            }
            else
            {
                if (backgroundImage != null)
                {
                    backgroundImage.sprite = data.entryConfig.notCurrentTierBGSprite;
                }
                coinsLabel.fontSharedMaterial = data.entryConfig.notCurrentTierFontMaterial;
                coinsLabel.color = data.entryConfig.notCurrentTierFontColor;

                if (pointTowardsPrevLevel && thisLevelArrow != null)
                {
                    thisLevelArrow.sprite = data.entryConfig.notCurrentTierArrowSprite;
                }
            }
        }

        private void ConfigureRewardsIconsAndLabel(Data data)
        {
            //Rewards icons and label
            bool thereIsBuilderReward = (data.builderReward != null);
            // The builder icon is hidden when this tier has no builder, and the icon sprite is
            // then left untouched below.
            builderIcon.gameObject.SetActive(thereIsBuilderReward);

            coinsLabel.text = L.FormatNumber(data.rewards.coins);

            // Beaten tiers, whether current or passed, show faded icons. Locked and
            // current-unbeaten tiers show the normal ones.
            if (data.state == State.CurrentBeaten || data.state == State.PassedBeaten)
            {
                coinIcon.sprite = data.coinDescriptions.GetIconFaded();
                if (thereIsBuilderReward)
                {
                    // GetDescriptionForType returns null for an unlisted building type, so every
                    // builder type used in a level needs an entry in the builder descriptions
                    // asset.
                    builderIcon.sprite = data.builderDescriptions.GetDescriptionForType(data.builderReward.type).pedestalIconFaded;
                }
            }
            else
            {
                coinIcon.sprite = data.coinDescriptions.GetIcon();
                if (thereIsBuilderReward)
                {
                    builderIcon.sprite = data.builderDescriptions.GetDescriptionForType(data.builderReward.type).pedestalIcon;
                }
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
