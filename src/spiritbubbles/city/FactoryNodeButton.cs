/*
 * Factory building button that shows a construction site until the factory is built, and
 * afterwards a resource progress bar that fills over time. ShowNecessaryVisuals stores the factory
 * data and sets up the bar's icon and tier capacities. Update then recomputes the produced amount
 * from the last use time, at most once every UPDATE_INTERVAL seconds of unscaled time. The upgrade
 * button appears only when the bar is nearly empty and a higher tier exists.
 */
using System;
using UnityEngine;
using alsanor.spiritbubbles.all.resources;
using alsanor.spiritbubbles.city.config;
using Resource = Resource;

namespace alsanor.spiritbubbles.city
{
  public class FactoryNodeButton : BaseBuildingNodeButton
  {
    /// <summary>
    /// Seconds of unscaled time between progress refreshes, so the refresh keeps running while the
    /// game's time scale is zero.
    /// </summary>
    private static float UPDATE_INTERVAL = 0.1f;
    /// <summary>
    /// Progress fraction below which the upgrade button may show; with a top capacity of 200, an
    /// amount of 3 gives 0.015 and shows it, while 4 gives 0.02 and does not.
    /// </summary>
    private static float UPGRADE_BUTTON_PROGRESS_THRESHOLD = 0.02f;

    private bool _isProgressBarDisplayed;
    private UpdateData.Factory _currentFactoryData;
    private ResourceProgressBar _resourceBar;
    /// <summary>
    /// Starts at 0, so the first UpdateProgress call refreshes at once. A call from
    /// ShowNecessaryVisuals within the interval after the last refresh is skipped like any other,
    /// so new data appears on the next refresh.
    /// </summary>
    private float _nextUpdateTime;

    protected override void ShowNecessaryVisuals(UpdateData data)
    {
      ResetBuildingElements();

      if (data.isVisible)
      {
        if (data.isBuilt)
        {
          _currentFactoryData = data.factory;

          SetBuildingRendererActive();

          _button.interactable = true;

          if (_resourceBar == null)
          {
            // Fetched once and cached; the ResourceProgressBar element must exist.
            _resourceBar = _buildingElements[BuildingElementType.ResourceProgressBar].GetComponent<ResourceProgressBar>();
          }

          SetBuildingElementActive(_resourceBar.gameObject);

          _resourceBar.resourceIconRenderer.sprite = data.factory.resourceDescription.GetDescriptionForType(_currentFactoryData.producedResource).factoryProgressBarIcon;
          // The bar receives every tier's capacity, then the index of the current tier.
          _resourceBar.Setup(_currentFactoryData.upgradeTiers.ConvertAll(tier => tier.capacity));
          _resourceBar.SetUpgradeTier(_currentFactoryData.currentTierIndex);
          _isProgressBarDisplayed = true;

          UpdateProgress();
        }
        else
        {
          SetBuildingElementActive(_buildingElements[BuildingElementType.ConstructionSite]);
          _button.interactable = true;

          ConstructionSite constructionSite = _buildingElements[BuildingElementType.ConstructionSite].GetComponent<ConstructionSite>();
          constructionSite.progressLabel.text = data.buildable.buildersCollected + "/" + data.buildable.buildersNeeded;
          constructionSite.SetupBuilderIcon(data.buildable.builderType);

          // Once collected builders reach or exceed the number needed, the site is ready to be
          // built.
          ConstructionSite.State state = data.buildable.buildersCollected < data.buildable.buildersNeeded ? ConstructionSite.State.Normal : ConstructionSite.State.Ready;
          constructionSite.SetupState(state);
        }
      }
      else
      {
        _button.interactable = false;
      }
    }

    private void Update()
    {
      UpdateProgress();
    }

    private void UpdateProgress()
    {
      if (!_isProgressBarDisplayed)
      {
        return;
      }

      if (_nextUpdateTime < Time.unscaledTime)
      {
        _nextUpdateTime = Time.unscaledTime + UPDATE_INTERVAL;

        FactoryUpgradeTier tier = _currentFactoryData.upgradeTiers[_currentFactoryData.currentTierIndex];

        // Amount produced since lastTimeUsed at this tier's rate, given the tier's capacity,
        // computed against UTC wall-clock time.
        int amount = FactoryResourceCalculator.GetAmount(tier.resourcesPerMinute, tier.capacity, _currentFactoryData.lastTimeUsed, DateTime.UtcNow);

        var maxTier = _currentFactoryData.upgradeTiers[_currentFactoryData.upgradeTiers.Count - 1];
        int maxAmount = maxTier.capacity;

        // Progress is measured against the highest tier's capacity, not the current tier's; e.g.
        // 30 units with a top capacity of 200 give 0.15 even if the current tier holds 50.
        float progress = amount / (float)maxAmount;

        _resourceBar.SetProgress(progress);

        _resourceBar.upgradeButtonRenderer.gameObject.SetActive(progress < UPGRADE_BUTTON_PROGRESS_THRESHOLD && ShouldDisplayUpgradeButton());
      }
    }

    private bool ShouldDisplayUpgradeButton()
    {
      // True unless the current tier is the last one in the list.
      return _currentFactoryData.currentTierIndex < _currentFactoryData.upgradeTiers.Count - 1;
    }
  }
}
