/*
 * Shows a restaurant's name, icon and rewards for a given node, and on the claim button runs the
 * claim command and closes with its results. Configure must run before the claim button is used,
 * because it stores the node path that the claim coroutine passes to the command. The close button
 * goes to a handler from the base dialog class. The opening animation adds a glow fade on top of
 * the base sequence.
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
    public class BuildRestaurantDialogRoot : BaseBuildDialogRoot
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

        #region Views

        public Button        closeButton;
        public TextMeshProUGUI  nameLabel;
        public Image         restaurantIcon ;
        public ResourceListPanel resourceList     ;
        public Button            claimButton      ;
        public Image            bgGlowImage;

        #endregion

        #region API

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener(HandleCloseButtonClicked);
            claimButton.onClick.AddListener(HandleClaimButtonClicked);
        }

        public override void Configure(NodePath nodePath)
        {
            _nodePath = nodePath;
            RestaurantNodeConfig restaurantConfig = _cityModel.cityConfig.GetRestaurantNodeConfig(_nodePath);
            nameLabel.text         = LocalizationHelpers.GetBuildingName( _cityModel, _nodePath);
            restaurantIcon.sprite  = BuildingSpriteHelper.GetSprite(_nodePath, _cityModel);
            var rewards = restaurantConfig.GetResourceRewards();
            resourceList.UpdateWithResources(rewards, _resourceDescriptions);

            int coinsReward = restaurantConfig.coinsReward;
            // Coins appear only when the reward is above zero, so a restaurant with a coin reward
            // of 0 shows just its resources. A positive coin reward is placed ahead of the
            // resources by PrependCoins, after the resource list has been filled.
            if (coinsReward > 0)
            {
                resourceList.PrependCoins(coinsReward, _coinsShopDescriptions);
            }
        }
        #endregion

        #region Animations

        protected override Sequence CreateOpenContentSequence()
        {
            return base.CreateOpenContentSequence()
                .Insert(CONTENT_START_TIME, bgGlowImage.DOFade(0f, CONTENT_START_TIME).From());
        }

        #endregion

        private void HandleClaimButtonClicked()
        {
            StartCoroutine(ClaimRoutine());
        }

        /// <summary>
        /// Waits for the async claim to finish before dismissing, so the dialog result carries the
        /// net coins and resources that the command set during this run.
        /// </summary>
        private IEnumerator ClaimRoutine()
        {
            var command = _commandFactory.Get<ClaimRestaurantRewardsCommand>();
            yield return command.ExecuteAsync(_nodePath);
            Dismiss(BuildResult.Built(command.netCoins, command.netResources));
        }
    }
}
