using UnityEngine;
using TMPro;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// One row in the factory upgrade dialog, drawn as normal or locked and marked with a checkmark
    /// once purchased.
    /// </summary>
    public class UpgradeFactoryTierPanel : MonoBehaviour
    {
        public Image backgroundImage;
        public Sprite backgroundSprite_normal;
        public Sprite backgroundSprite_locked;

        public Image resourceIcon;
        public TextMeshProUGUI capacityLabel;
        public Color capacityLabelColor_normal;
        public Color capacityLabelColor_locked;

        public TextMeshProUGUI tierLabel;
        public Color tierLabelColor_normal;
        public Color tierLabelColor_locked;

        public Image checkmarkBackgroundImage;
        public Sprite checkmarkBackgroundSprite_normal;
        public Sprite checkmarkBackgroundSprite_locked;
        public GameObject checkmark;

        public void Configure(Data data)
        {
            // The locked flag switches every sprite and colour together; purchase state only
            // controls the checkmark.
            backgroundImage.sprite      = !data.isLocked ? backgroundSprite_normal : backgroundSprite_locked;
            capacityLabel.color         = !data.isLocked ? capacityLabelColor_normal: capacityLabelColor_locked;
            tierLabel.color            = !data.isLocked ? tierLabelColor_normal : tierLabelColor_locked;
            checkmarkBackgroundImage.sprite  = !data.isLocked ? checkmarkBackgroundSprite_normal : checkmarkBackgroundSprite_locked;
            // Locked tiers show the gray version of the produced resource's icon.
            resourceIcon.sprite         = !data.isLocked? data.resourceDescription.icon : data.resourceDescription.grayIcon;
            checkmark.SetActive(data.isPurchased);
            capacityLabel.text          = L.FormatNumber(data.capacity);
            tierLabel.text          = L.Format(LocaKeys.CITY_factory_tier_label, data.tier);
        }

        public struct Data
        {
            /// <summary>
            /// True if this panel corresponds to a tier not yet available for purchase
            /// </summary>
            public bool isLocked;
            /// <summary>
            /// True if this panel corresponds to an already purchase tier
            /// </summary>
            public bool isPurchased;
            /// <summary>
            /// Resource produced by the factory
            /// </summary>
            public ResourceDescriptionConfigEntry resourceDescription;
            /// <summary>
            /// Max amount of resources a player can store
            /// </summary>
            public int capacity;
            /// <summary>
            /// One-based tier number shown in the label.
            /// </summary>
            public int tier;
        }
    }
}
