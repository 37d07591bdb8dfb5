/*
 * Tells the player a building still lacks builders. It shows the worksite title, the building
 * icon, the collected-of-needed count and the level range where builders are found. Configure
 * takes the builder type from the caller and uses it to pick the title and which of two standing
 * builder images is visible.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    public class NotEnoughBuildersDialogRoot : AnimatedUnfoldingModalSceneRoot
    {
        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }

        public Button         closeButton         ;
        public TextMeshProUGUI   titleLabel          ;
        public Image          buildingIcon        ;
        public Image          builderIcon         ;
        public TextMeshProUGUI   counterLabel        ;
        public TextMeshProUGUI   buildersLocationLabel;
        public Image          standingBuilderFactory;
        public Image          standingBuilderRestaurant;
        public Image          bgGlowImage;

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener (HandleCloseButtonClicked);
        }

        public void Configure(NodePath nodePath, BuildingType builderType)
        {
            IBuildersDependentConfig builderConfig  = _cityModel.GetBuildersDependentNodeAt(nodePath);

            buildingIcon.sprite  = BuildingSpriteHelper.GetSprite(nodePath, _cityModel);
            // Both standing images are hidden first so that only the one matching the type is
            // visible after the switch, even when the dialog is configured again.
            standingBuilderFactory.gameObject.SetActive (false);
            standingBuilderRestaurant.gameObject.SetActive (false);

            string phrase = string.Empty;
            switch (builderType)
            {
                case BuildingType.Factory:
                    phrase = L.Format(LocaKeys.CITY_factory_worksite);
                    standingBuilderFactory.gameObject.SetActive (true);
                    break;
                case BuildingType.Restaurant:
                    phrase = L.Format(LocaKeys.CITY_restaurant_worksite);
                    standingBuilderRestaurant.gameObject.SetActive (true);
                    break;
                // Any type other than Factory or Restaurant throws here, before the title,
                // counter, location text or builder icon are set.
                default:
                    throw new UnityException("Unsupported builder type for NotEnoughBuilders: " + builderType);
            }

            titleLabel.text = phrase;
            counterLabel.text = L.Format(LocaKeys.GENERAL_x_of_y_label, _cityModel.GetAmountOfBuildersCollectedForBuilding(nodePath), _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath));
            // The location text names the lowest and highest tier level among the node's builder
            // locations, for example 2 to 7.
            buildersLocationLabel.text = BuildersTextHelper.GetBuildersLocationText(builderConfig);
            builderIcon.sprite = _builderDescriptionsConfig.GetDescriptionForType(builderType).icon;
        }

        /// <summary>
        /// Adds a fade-in of the background glow from transparent at the content start time.
        /// </summary>
        protected override Sequence CreateOpenContentSequence()
        {
            return base.CreateOpenContentSequence()
                .Insert(CONTENT_START_TIME, bgGlowImage.DOFade(0f, CONTENT_START_TIME).From());
        }

        private void HandleCloseButtonClicked()
        {
            Dismiss();
        }
    }
}
