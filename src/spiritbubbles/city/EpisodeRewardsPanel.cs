/*
 * Fills a fixed list of row entries, one row per level tier. Rows without a matching reward are
 * hidden, and rewards past the last row are not shown. For each row it works out a display state
 * from the current tier and the all-beaten flag. It finds the builder reward by the 1-based tier
 * number and hands the row its shared icon configs and styling.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Styling pairs for a row. A row takes the "current" set when it is the current tier, whether
    /// beaten or not, and the "not current" set otherwise.
    /// </summary>
    [System.Serializable]
    public class EpisodeRewardsPanelEntryConfig
    {
        [Header("Current Tier")]
        public Material currentTierFontMaterial;
        public Color currentTierFontColor;
        public Sprite currentTierArrowSprite;
        public Sprite currentTierBGSprite;

        [Header("Not Current Tier")]
        public Material notCurrentTierFontMaterial;
        public Color notCurrentTierFontColor;
        public Sprite notCurrentTierArrowSprite;
        public Sprite notCurrentTierBGSprite;
    }

    public class EpisodeRewardsPanel : MonoBehaviour
    {
        public BuilderDescriptionsConfig builderDescriptions;
        public CoinsShopDescriptionsConfig coinDescriptions;
        public EpisodeRewardsPanelEntryConfig entryConfig;

        public List<EpisodeRewardsPanelEntry> entries;

        public void Configure(List<LevelTierRewards> rewards, Dictionary<int, BuilderTierConfig> buildersPresence, int currentTier, bool areAllTiersBeaten)
        {
            // The loop runs over the UI rows rather than the rewards, so every row is either
            // configured or hidden on each call and no stale row from an earlier level stays
            // visible.
            for (int i = 0; i < entries.Count; i++)
            {
                var entry = entries[i];
                if (i < rewards.Count)
                {
                    EpisodeRewardsPanelEntry.State state;
                    // Tiers are numbered from 1 and list indices from 0, so index 0 is tier 1. The
                    // builder dictionary is keyed by this tier number.
                    var tier = i + 1;
                    bool isCurrentTier = currentTier == tier;
                    bool isTierBeaten = IsTierBeaten(currentTier, areAllTiersBeaten, i);

                    if (isTierBeaten)
                    {
                        state = isCurrentTier ? EpisodeRewardsPanelEntry.State.CurrentBeaten : EpisodeRewardsPanelEntry.State.PassedBeaten;
                    }
                    else
                    {
                        // A tier that is neither beaten nor current must come after the current
                        // one, so it shows as locked.
                        state = isCurrentTier ? EpisodeRewardsPanelEntry.State.CurrentNotBeaten : EpisodeRewardsPanelEntry.State.Locked;
                    }

                    BuilderTierConfig builderPresenceOnCurrentTier = null;
                    // With no builder for this tier, the value stays null and the row hides its
                    // builder icon.
                    if (buildersPresence.ContainsKey(tier))
                    {
                        builderPresenceOnCurrentTier = buildersPresence[tier];
                    }

                    EpisodeRewardsPanelEntry.Data dataForEntry = new EpisodeRewardsPanelEntry.Data()
                    {
                        tier = tier,
                        rewards = rewards[i],
                        builderReward = builderPresenceOnCurrentTier,
                        state = state,
                        isFirst = (i == 0),
                        builderDescriptions = builderDescriptions,
                        coinDescriptions = coinDescriptions,
                        entryConfig = entryConfig
                    };

                    entry.Configure(dataForEntry);
                }
                else
                {
                    entry.Hide();
                }
            }
        }

        /// <summary>
        /// Decides whether the tier at a 0-based index counts as beaten. Example with currentTier 3
        /// and areAllTiersBeaten false: indices 0 and 1 are beaten because they are below 2, while
        /// index 2 (tier 3) is not. With areAllTiersBeaten true, every index is beaten, including
        /// the current tier.
        /// </summary>
        private static bool IsTierBeaten(int currentTier, bool areAllTiersBeaten, int tierIndex)
        {
            bool isTierBeaten = false;
            if (areAllTiersBeaten)
            {
                isTierBeaten = true; //It doesnt matter which tier index the loop is in; all the tiers of current level are beaten
            }
            else if (tierIndex < currentTier - 1)
            {
                isTierBeaten = true;
            }

            return isTierBeaten;
        }
    }
}
