/*
 * Shows a trade offer for a trader node: the resources and coins requested, those given in return,
 * and a trade button enabled only when the player holds enough of both. Configure compares the
 * request against the city model's resources and the user inventory's coins, and it marks
 * shortfalls in the request list. It also picks a matching pair of background panels by row count.
 * The trade coroutine runs the deal command for the stored node path, plays a sound on success and
 * dismisses with the command's net coins and resources.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class TraderDialogRoot : BaseBuildDialogRoot
    {
        private NodePath _nodePath;
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }

        [Inject]
        public ICoinsShopDescriptionsConfig _coinsShopDescriptionsConfig { private get; set; }

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        #region View Fields

        public Button closeButton;
        public Button tradeButton;

        public ResourceListPanel requestResourceList;
        public ResourceListPanel rewardsResourceList;
        public RectTransform[] leftPanels;
        public RectTransform[] rightPanels;

        #endregion

        #region API

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener(HandleCloseButtonClicked);
            tradeButton.onClick.AddListener(HandleClaimButtonClicked);
        }

        public override void Configure(NodePath nodePath)
        {
            _nodePath = nodePath;
            TraderNodeConfig traderConfig = _cityModel.cityConfig.GetTraderNodeConfig(_nodePath);

            ResourceCollection request = traderConfig.GetResourceRequest();
            int requestCoins = traderConfig.coinsRequest;
            ResourceCollection reward = traderConfig.GetResourceReward();
            int rewardCoins = traderConfig.coinsReward;

            ResourceCollection currentResources = _cityModel.GetResources();
            bool hasEnoughResources = currentResources.ContainsResourceCollection(request);

            // Get the resource types the player does not have enough of
            List<Resource.Type> missingResourceTypes =
                currentResources.GetMissingResources(request).GetResources()
                    .ConvertAll(new System.Converter<Resource, Resource.Type>((resource) => {return resource.type;}));

            // Player has enough coins?
            bool playerHasEnoughCoins = _userDataModel.GetInventory().GetCoins() >= requestCoins;

            // Row counts start at the resource count and go up by one when a coins row is
            // prepended, so the panel selection counts the coin row as well.
            int countRequestElements = request.Count;
            requestResourceList.UpdateWithResources(request, _resourceDescriptions, false, missingResourceTypes);
            if (requestCoins > 0)
            {
                // The third argument is true when the inventory holds fewer coins than requested.
                requestResourceList.PrependCoins(requestCoins, _coinsShopDescriptionsConfig, !playerHasEnoughCoins);
                countRequestElements++;
            }
            int countRewardElements = reward.Count;
            rewardsResourceList.UpdateWithResources(reward, _resourceDescriptions);
            if (rewardCoins > 0)
            {
                rewardsResourceList.PrependCoins(rewardCoins, _coinsShopDescriptionsConfig);
                countRewardElements++;
            }

            UpdatePanels(countRequestElements, countRewardElements);

            tradeButton.interactable = hasEnoughResources && playerHasEnoughCoins;
        }

        /// <summary>
        /// Hides every panel, then shows the left and right panels at the index equal to the
        /// largest row count minus one, clamped to the shorter array. For example, 2 request
        /// resources plus coins and 1 reward give 3 rows, so panel index 2 is shown. With no rows
        /// at all, the index is clamped up to 0.
        /// </summary>
        private void UpdatePanels(int requestResourceCount, int rewardResourceCount)
        {
            foreach (RectTransform panel in leftPanels)
            {
                panel.gameObject.SetActive(false);
            }
            foreach (RectTransform panel in rightPanels)
            {
                panel.gameObject.SetActive(false);
            }
            int maxApplicable = Mathf.Max(requestResourceCount, rewardResourceCount);
            int panelIndex = maxApplicable - 1;
            panelIndex = Mathf.Clamp(panelIndex, 0, Mathf.Min(leftPanels.Length, rightPanels.Length) - 1);

            leftPanels[panelIndex].gameObject.SetActive(true);
            rightPanels[panelIndex].gameObject.SetActive(true);
        }

        private void HandleClaimButtonClicked()
        {
            StartCoroutine(ClaimRoutine());
        }

        private IEnumerator ClaimRoutine()
        {
            var command = _commandFactory.Get<ProcessTraderDealCommand>();
            yield return command.ExecuteAsync(_nodePath);

            // The success sound depends on the command result, but the dialog is dismissed after
            // the command either way.
            if (command.WasSuccessful)
            {
                _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.City.TRADER_SUCCESSFUL_TRADE);
            }

            Dismiss(BuildResult.Built(command.netCoins, command.netResources));
        }

        #endregion
    }
}
