/*
 * Shows a factory's produced resource, its upgrade tiers and the coin price of the next upgrade,
 * and runs the upgrade when the button is pressed. Configure gets the price and the next tier
 * index from a calculation command, then sets each tier panel as purchased, next or locked. The
 * upgrade coroutine closes the dialog only when the upgrade command succeeds; otherwise the dialog
 * stays open.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using System.Collections;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class UpgradeFactoryDialogRoot : BaseBuildDialogRoot
    {

        private NodePath _nodePath;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }

        [Inject]
        public ICoinsShopDescriptionsConfig _coinsShopDescriptions { private get; set; }

        #region View

        public Button         closeButton;
        public TextMeshProUGUI   nameLabel;
        public Image          factoryIcon;
        public Image          producedResourceIcon;
        public System.Collections.Generic.List<UpgradeFactoryTierPanel>        tierPanels;
        public Button         upgradeButton;
        public TextMeshProUGUI   upgradeButtonLabel;
        public Image          upgradeButtonCoinIcon;

        #endregion

        #region API

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener (HandleCloseButtonClicked);
            upgradeButton.onClick.AddListener(HandleUpgradeButtonClicked);
        }

        public override void Configure(NodePath nodePath)
        {
            _nodePath = nodePath;
            FactoryNodeConfig factoryConfig = _cityModel.cityConfig.GetFactoryNodeConfig(_nodePath);
            // These parameters supply both the price shown on the button and the next tier index
            // that splits the tier panels.
            FactoryUpgradeParameters parameters = _commandFactory.Get<CalculateFactoryUpgradeParametersCommand>().Execute(nodePath);
            var producedResourceType = factoryConfig.producedResource;
            var producedResourceDescription = _resourceDescriptions.GetDescriptionForType(producedResourceType);

            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, _nodePath);
            factoryIcon.sprite = BuildingSpriteHelper.GetSprite(_nodePath, _cityModel);
            producedResourceIcon.sprite = producedResourceDescription.icon;

            // Setup Upgrade Button
            upgradeButtonLabel.text = L.Format(LocaKeys.CITY_upgrade_factory_label, parameters.upgradePrice);
            upgradeButtonCoinIcon.sprite = _coinsShopDescriptions.GetIcon();

            // Setup TierPanels
            for (int i = 0; i < tierPanels.Count; i++)
            {
                // Panels below the next tier index are purchased, panels above it are locked, and
                // the one at it is neither. With nextTierIndex 2, panels 0 and 1 show checkmarks,
                // panel 2 is available and panels 3 and up are locked; tier labels count from 1.
                // Each panel reads the capacity of the upgrade tier at the same index, so the
                // config needs at least as many tiers as there are panels.
                UpgradeFactoryTierPanel.Data data = new UpgradeFactoryTierPanel.Data
                {
                    isLocked = i > parameters.nextTierIndex,
                    isPurchased = i < parameters.nextTierIndex,
                    resourceDescription = _resourceDescriptions.GetDescriptionForType(producedResourceType),
                    capacity = factoryConfig.upgradeTiers[i].capacity,
                    tier = i + 1,
                };
                tierPanels[i].Configure(data);
            }
        }
        #endregion

        private void HandleUpgradeButtonClicked()
        {
            StartCoroutine(UpgradeRoutine());
        }

        private IEnumerator UpgradeRoutine()
        {
            var upgradeFactoryCommand = _commandFactory.Get<UpgradeFactoryCommand>();
            yield return upgradeFactoryCommand.ExecuteAsync(_nodePath);
            // Sound and dismissal both depend on success; a failed upgrade leaves the dialog as it
            // was.
            if (upgradeFactoryCommand.WasSuccessful)
            {
                _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.PURCHASE_SUCCESSFUL);
                Dismiss(BuildResult.Upgraded());
            }
        }
    }
}
