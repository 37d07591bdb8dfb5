/*
 * Shows what a roadblock node needs in builders and lets the player build it once enough builders
 * have been collected. Configure fills labels and icons from the city model and the builder
 * descriptions. It then decides from the builder counts whether the build button is enabled and
 * whether to show where builders can be found. The build coroutine runs the roadblock command for
 * the stored node path and dismisses with its net coins and resources, so Configure has to run
 * first.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class BuildRoadblockDialogRoot : BaseBuildDialogRoot
    {
        #region Views

        public Button         closeButton;
        public TextMeshProUGUI   nameLabel             ;
        public Image          roadblockIcon       ;
        public TextMeshProUGUI   counterLabel           ;
        public Image          builderIcon         ;
        public Image          standingBuilderIcon ;
        public TextMeshProUGUI   buildersLocationLabel  ;
        public Button         buildButton         ;
        public Image          bgGlowImage;

        #endregion

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }

        private NodePath _nodePath;


        #region API

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener (HandleCloseButtonClicked);
            buildButton.onClick.AddListener(HandleBuildButtonClicked);
        }

        public override void Configure( NodePath nodePath )
        {
            // The builder type comes from the node's builder-dependent config and selects both the
            // plain and the standing builder icon set below.
            BuildingType builderType = _cityModel.GetBuilderDependentConfig(nodePath).GetBuilderType();

            _nodePath = nodePath;
            RoadblockNodeConfig config = _cityModel.cityConfig.GetRoadblockNodeConfig(_nodePath);
            int buildersCollectedForBuilding = _cityModel.GetAmountOfBuildersCollectedForBuilding( nodePath );
            int amountOfBuildersNeededForBuilding = _cityModel.GetAmountOfBuildersNeededForBuilding( nodePath );

            nameLabel.text              = LocalizationHelpers.GetBuildingName(_cityModel, nodePath);
            roadblockIcon.sprite        = BuildingSpriteHelper.GetSprite(_nodePath, _cityModel);
            counterLabel.text           = L.Format(LocaKeys.GENERAL_x_of_y_label, buildersCollectedForBuilding, amountOfBuildersNeededForBuilding);
            builderIcon.sprite          = _builderDescriptionsConfig.GetDescriptionForType (builderType).icon;
            standingBuilderIcon.sprite  = _builderDescriptionsConfig.GetDescriptionForType (builderType).standingIcon;

            // Building is allowed once the collected count reaches the needed count. At 3 of 3 the
            // button is enabled and the location hint is hidden, while at 2 of 3 the button is
            // disabled and the range of levels where builders are found is shown.
            bool canBuild = buildersCollectedForBuilding >= amountOfBuildersNeededForBuilding;

            if (canBuild)
            {
                buildersLocationLabel.gameObject.SetActive (false);
            }
            else
            {
                buildersLocationLabel.gameObject.SetActive (true);
                buildersLocationLabel.text  = BuildersTextHelper.GetBuildersLocationText(config);
            }

            buildButton.interactable = canBuild;
        }

        #endregion

        #region Animations

        /// <summary>
        /// Adds a fade-in of the background glow at the content start time of the base sequence.
        /// The glow goes from fully transparent to its current alpha.
        /// </summary>
        protected override Sequence CreateOpenContentSequence()
        {
            return base.CreateOpenContentSequence()
                .Insert(CONTENT_START_TIME, bgGlowImage.DOFade(0f, CONTENT_START_TIME).From());
        }

        #endregion

        private void HandleBuildButtonClicked()
        {
            StartCoroutine(BuildRoutine());
        }

        private IEnumerator BuildRoutine()
        {
            var command = _commandFactory.Get<BuildRoadblockCommand>();
            yield return command.ExecuteAsync(_nodePath);
            Dismiss(BuildResult.Built(command.netCoins, command.netResources));
        }
    }
}
