/*
 * Shows one resource's icon and formatted amount. A missing resource is shown by switching the
 * label to missingColor and toggling two sets of GameObjects. Awake records the label's starting
 * color so it can be restored once the resource is no longer missing. UpdateWithCoins sets the
 * icon and label in the same way but leaves the toggled objects alone.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    public class ResourceListElement : MonoBehaviour
    {
        public Image image;
        public TextMeshProUGUI label;
        public Color missingColor;

        public GameObject[] showIfMissingElements;
        public GameObject[] showIfNotMissingElements;

        private Color _normalColor;

        private void Awake()
        {
            if (label != null)
            {
                _normalColor = label.color;
            }
        }

        /// <summary>
        /// The image and label may be unset. Both object arrays are iterated without null checks,
        /// so they must be assigned.
        /// </summary>
        public void UpdateWithResource(int amount, ResourceDescriptionConfigEntry description, bool isMissing = false)
        {
            if (image != null)
            {
                image.sprite = description.icon;
            }

            if (label != null)
            {
                label.text = L.FormatNumber(amount);
                label.color = !isMissing ? _normalColor : missingColor;
            }

            foreach (var element in showIfMissingElements)
            {
                element.SetActive(isMissing);
            }

            foreach (var element in showIfNotMissingElements)
            {
                element.SetActive(!isMissing);
            }
        }
        public void UpdateWithCoins(int amount, Sprite icon, bool isMissing = false)
        {
	        if (image != null)
	        {
		        image.sprite = icon;
	        }

	        if (label != null)
	        {
		        label.text = L.FormatNumber(amount);
		        label.color = !isMissing ? _normalColor : missingColor;
	        }
        }
    }
}
