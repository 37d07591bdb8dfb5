/*
 * Fills a modal dialog for a node that is already built. It shows the building's icon, its name
 * and an info text chosen by building type. It also activates one of two element groups: the
 * trader elements for Trader buildings, and the other group for every other type. The close button
 * dismisses the dialog, and the open animation adds a fade-in of the background glow.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class AlreadyBuiltDialogRoot : AnimatedUnfoldingModalSceneRoot
    {
        public Button closeButton;

        public TextMeshProUGUI nameLabel;
        public Image buildingIcon;
        public TextMeshProUGUI infoLabel;

        public List<GameObject> traderElements;
        public List<GameObject> otherBuildingsElements;

        public Image bgGlowImage;

        [Inject]
        public CityModel _cityModel { private get; set; }

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener(HandleCloseButtonClicked);
        }

        public void Configure(NodePath nodePath)
        {
            buildingIcon.sprite = BuildingSpriteHelper.GetSprite(nodePath, _cityModel);

            var buildingType = _cityModel.GetBuildingType(nodePath);

            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, nodePath);
            infoLabel.text = LocalizationHelpers.GetAlreadyBuiltText(buildingType);

            EnableElementsForType(buildingType);
        }

        protected override Sequence CreateOpenContentSequence()
        {
            // DOTween's From makes the glow fade from alpha 0 up to its current alpha. The fade
            // starts at CONTENT_START_TIME and lasts that same length.
            return base.CreateOpenContentSequence()
                .Insert(CONTENT_START_TIME, bgGlowImage.DOFade(0f, CONTENT_START_TIME).From());
        }

        /// <summary>
        /// Exactly one of the two groups ends up active, so a dialog reused for a trader and then
        /// another building leaves no stale elements showing.
        /// </summary>
        private void EnableElementsForType(BuildingType buildingType)
        {
            if (buildingType == BuildingType.Trader)
            {
                traderElements.ForEach(elem => elem.SetActive(true));
                otherBuildingsElements.ForEach(elem => elem.SetActive(false));
            }
            else
            {
                traderElements.ForEach(elem => elem.SetActive(false));
                otherBuildingsElements.ForEach(elem => elem.SetActive(true));
            }
        }

        private void HandleCloseButtonClicked()
        {
            Dismiss();
        }
    }
}
