/*
 * Build dialog for a monument node. Configure compares the player's resources with the monument's
 * build price and shows one of two panels. When the player can pay, the build panel lists the
 * price. Otherwise, the not-enough panel lists the price together with the resource types the
 * player lacks. The build button is interactable only in the first case. Pressing it runs
 * BuildMonumentCommand and dismisses with a Built result once that command completes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class BuildMonumentDialogRoot : BaseBuildDialogRoot
    {
        public Button closeButton;

        public TextMeshProUGUI nameLabel;
        public Image monumentIcon;

        public Button buildButton;
        public Image bgGlowImage;

        [Header("Not enough resources")]
        public GameObject notEnoughPanel;
        public ResourceListPanel notEnoughPanelResourceList;

        [Header("Build")]
        public GameObject buildPanel;
        public ResourceListPanel buildPanelResourceList;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }

        /// <summary>
        /// Stored by Configure and read by the build routine when the button is pressed.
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

            var monumentConfig = _cityModel.cityConfig.GetMonumentNodeConfig(_nodePath);

            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, _nodePath);
            monumentIcon.sprite = BuildingSpriteHelper.GetSprite(_nodePath, _cityModel);

            var buildPrice = monumentConfig.GetBuildPrice();
            var playerResources = _cityModel.GetResources();
            // One boolean drives the panel choice and the button state, so the panel shown and
            // whether building is possible cannot disagree.
            bool playerHasEnoughResources = playerResources.ContainsResourceCollection(buildPrice);

            if (playerHasEnoughResources)
            {
                buildPanel.SetActive(true);
                notEnoughPanel.SetActive(false);

                buildPanelResourceList.UpdateWithResources(buildPrice, _resourceDescriptions);
            }
            else
            {
                buildPanel.SetActive(false);
                notEnoughPanel.SetActive(true);

                // Only the types are kept from the missing collection. The panel still receives
                // the full price, with these types passed alongside it.
                var missingTypes = playerResources.GetMissingResources(buildPrice).GetResources().ConvertAll(resource => resource.type);
                notEnoughPanelResourceList.UpdateWithResources(buildPrice, _resourceDescriptions, false,
                    missingTypes);
            }


            // Unity UI ignores clicks on a non-interactable button, so the build routine starts
            // only when the check above passed.
            buildButton.interactable = playerHasEnoughResources;
        }
        
        protected override Sequence CreateOpenContentSequence()
        {
            // Same glow fade-in as the already-built dialog: alpha animates up from 0, starting at
            // CONTENT_START_TIME.
            return base.CreateOpenContentSequence()
                .Insert(CONTENT_START_TIME, bgGlowImage.DOFade(0f, CONTENT_START_TIME).From());
        }

        private void HandleBuildButtonClicked()
        {
            StartCoroutine(BuildRoutine());
        }

        private IEnumerator BuildRoutine()
        {
            var command =_commandFactory.Get<BuildMonumentCommand>();
            // Waits for the command to finish before reading its net coins and resources into the
            // result.
            yield return command.ExecuteAsync(_nodePath);

            Dismiss(BuildResult.Built(command.netCoins, command.netResources));
        }
    }
}
