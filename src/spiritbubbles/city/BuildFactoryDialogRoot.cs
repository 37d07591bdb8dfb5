/*
 * Build dialog for a factory node. Configure stores the node path and shows the factory's name and
 * icon, the builder type's icon and standing icon, and a counter of builders collected against
 * builders needed. It also shows the description of the resource the factory produces. Pressing
 * build runs BuildFactoryCommand in a coroutine. Once that finishes, the dialog dismisses with a
 * Built result carrying the command's net coins and resources.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class BuildFactoryDialogRoot : BaseBuildDialogRoot
    {
        public Button closeButton;
        public Button buildButton;

        public TextMeshProUGUI nameLabel;
        public Image factoryIcon;
        public ResourceListElement producedResourceElement;

        public Image builderIcon;
        public TextMeshProUGUI counterLabel;

        public Image standingBuilderIcon; 

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }

        [Inject]
        public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }

        /// <summary>
        /// Set by Configure and read later by the build routine, so Configure has to run before the
        /// build button is pressed.
        /// </summary>
        NodePath _nodePath;

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener(HandleCloseButtonClicked);
            buildButton.onClick.AddListener(HandleBuildButtonClicked);
        }

        public override void Configure(NodePath nodePath)
        {
            _nodePath = nodePath;

            // The builder type picks both builder icons below from the same description.
            var builderType = _cityModel.GetBuilderDependentConfig(nodePath).GetBuilderType();
            var factoryConfig = _cityModel.cityConfig.GetFactoryNodeConfig(_nodePath);
            var buildersCollected = _cityModel.GetAmountOfBuildersCollectedForBuilding(nodePath);
            var buildersNeeded = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);

            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, _nodePath);
                
            factoryIcon.sprite = BuildingSpriteHelper.GetSprite(_nodePath, _cityModel);

            // Collected is passed before needed as the two format arguments, so 2 collected of 5
            // needed gives the arguments 2 then 5.
            counterLabel.text = L.Format(LocaKeys.GENERAL_x_of_y_label,
                buildersCollected, buildersNeeded);

            builderIcon.sprite = _builderDescriptionsConfig.GetDescriptionForType(builderType).icon;
            standingBuilderIcon.sprite =
                _builderDescriptionsConfig.GetDescriptionForType(builderType).standingIcon;

            // Only the produced resource's description matters here; the amount passed is 0.
            producedResourceElement.UpdateWithResource(0,
                _resourceDescriptions.GetDescriptionForType(factoryConfig.producedResource), false);
        }

        private void HandleBuildButtonClicked()
        {
            StartCoroutine(BuildRoutine());
        }
        
        private IEnumerator BuildRoutine()
        {
            var command =_commandFactory.Get<BuildFactoryCommand>();
            yield return command.ExecuteAsync(_nodePath);

            // netCoins and netResources are read from the command only after its coroutine has
            // completed.
            Dismiss(BuildResult.Built(command.netCoins, command.netResources));
        }
    }
}
