using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Alsanor.Signals;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	/// <summary>
	/// Builds and refreshes the city map's clickable nodes: level buttons and building buttons,
	/// each kept in a dictionary keyed by NodePath. CreateNodes must run once before UpdateNodes.
	/// Creation places the buttons, and each update recomputes what every button shows from a
	/// CityModel. Before each update, the first unbuilt blocking building on the main branch is
	/// cached. Nodes beyond it are hidden. Button presses are turned into levelSelectedSignal and
	/// buildingSelectedSignal dispatches for listeners outside this class.
	/// </summary>
	public class CityMapBehaviour : MonoBehaviour
	{
        public readonly Signal<NodePath> levelSelectedSignal = new Signal<NodePath>();

        public readonly Signal<NodePath, BuildingSelectionType> buildingSelectedSignal =
            new Signal<NodePath, BuildingSelectionType>();

		public LevelNodeButton levelNodeButtonPrefab;

		public BuildingInfoLabel buildingInfoLabelPrefab;

		public BuildingElementsConfig buildingElementsConfig;
		
		public Transform nodesContainer;

        public application.BuilderDescriptionsConfig builderDescriptions;

        public application.ResourceDescriptionConfig resourceDescription;

        public BuildingConstructionAnimation buildingConstructionAnimationPrefab;

        private Dictionary<NodePath, LevelNodeButton> _levelNodeButtons = new Dictionary<NodePath, LevelNodeButton>();

        private Dictionary<NodePath, BaseBuildingNodeButton> _buildingButtons =
            new Dictionary<NodePath, BaseBuildingNodeButton>();

        /// <summary>
        /// Path of the first unbuilt main-branch blocker, or a default NodePath when none remains.
        /// It is refreshed at the start of every UpdateNodes.
        /// </summary>
        private NodePath _mainBranchVisibilityBlocker;

        /// <summary>
        /// Buttons must exist before UpdateNodes runs, because the update only walks the buttons
        /// already in the dictionaries.
        /// </summary>
        public void CreateNodes(CityModel cityModel)
        {
            CreateLevelButtons(cityModel);
            SetupBuildingButtons(cityModel);

            UpdateNodes(cityModel);
        }

        /// <summary>
        /// The blocker is cached first because both button updates read it through
        /// IsBeforeVisibilityBlocker.
        /// </summary>
        public void UpdateNodes(CityModel cityModel)
        {
            CacheMainBranchVisibilityBlocker(cityModel);
            UpdateLevelButtons(cityModel);
            UpdateBuildingButtons(cityModel);
        }

        /// <summary>
        /// buildingPath must have a building button, because the dictionary indexer throws for an
        /// unknown key.
        /// </summary>
        public void ShowInfoLabel(string text, float duration, NodePath buildingPath)
        {
            var buildingButton = _buildingButtons[buildingPath];
            if (buildingButton != null) buildingButton.ShowInfoLabel(text, duration);
        }

        private void CreateLevelButtons(CityModel cityModel)
        {
            CityConfig cityConfig = cityModel.cityConfig;

            CityBackgroundRoot cityBackgroundRoot = SceneRoot.GetInstance<CityBackgroundRoot>();

            // Each level node gets a button placed at the local position of the matching gizmo in
            // the background scene. After that the gizmo is hidden. A repeated path would
            // overwrite the earlier dictionary entry.
            foreach (var levelNode in cityConfig.levelNodes)
            {
                NodePath nodePath = levelNode.path;

                var branchRootConfig = cityModel.GetBranchRootConfig(nodePath.branch);

                // setup fixed buttons for all nodes
                LevelNodeButtonGizmo buttonGizmo = cityBackgroundRoot.GetLevelNodeButtonGizmo(branchRootConfig.branchName, nodePath.level);

                LevelNodeButton nodeButtonInstance = Instantiate(levelNodeButtonPrefab);
                // worldPositionStays is false, so the copied localPosition is taken relative to
                // nodesContainer.
                nodeButtonInstance.transform.SetParent(nodesContainer, false);
                nodeButtonInstance.transform.localPosition = buttonGizmo.transform.localPosition;
                nodeButtonInstance.path = nodePath;
                // The label is the level number on the main branch or "root-level" on a side
                // branch, for example "3-2".
                nodeButtonInstance.SetText(LevelNodeNameHelper.GetNumber(nodePath, cityConfig));
                nodeButtonInstance.gameObject.name = "Node " + nodePath;
                nodeButtonInstance.buttonPressed.AddListener(HandleLevelNodeButtonPressed);

                _levelNodeButtons[nodePath] = nodeButtonInstance;

                nodeButtonInstance.button.interactable = cityModel.IsLevelUnlocked(nodePath);
                
                buttonGizmo.gameObject.SetActive(false);
            }
        }

        private void HandleLevelNodeButtonPressed(NodePath nodePath)
        {
            levelSelectedSignal.Dispatch(nodePath);
        }

        /// <summary>
        /// Data starts with all fields false, zero or null. A hidden node sends only isVisible =
        /// false, and a locked one sends only visibility. Tier counts, current-level flag and
        /// builder icon are filled only for unlocked nodes.
        /// </summary>
        private void UpdateLevelButtons(CityModel cityModel)
        {
            NodePath currentLevelNodePath = cityModel.GetLastOpenMainBranchLevelPath();

            foreach (var kvp in _levelNodeButtons)
            {
                var nodePath = kvp.Key;
                var button = kvp.Value;

                LevelNodeButton.Data data = default(LevelNodeButton.Data);
                data.isVisible = IsBeforeVisibilityBlocker(cityModel, nodePath);
                if (data.isVisible)
                {
                    data.isUnlocked = cityModel.IsLevelUnlocked(nodePath);
                    if (data.isUnlocked)
                    {
                        data.tiersTotal = cityModel.cityConfig.GetLevelNodeConfig(nodePath).tiers.Count;
                        data.tiersBeaten = cityModel.GetTiersBeaten(nodePath);
                        data.isCurrentLevel = currentLevelNodePath == nodePath;
                        // Always false when set from this map.
                        data.isDailyChallengePart = false;

                        var builderTier = cityModel.GetUncollectedBuilder(nodePath);
                        if (builderTier != null)
                        {
                            data.hasBuildersToCollect = true;
                            data.builderSpriteToUse = builderDescriptions.GetDescriptionForType(builderTier.type).mapIcon;
                        }
                    }
                }

                button.UpdateVisuals(data);
            }
        }

        /// <summary>
        /// An unknown path logs an error and returns an empty Bounds centred at the origin instead
        /// of throwing.
        /// </summary>
        public Bounds GetLevelNodeBounds(NodePath nodePath)
        {
            if (!_levelNodeButtons.ContainsKey(nodePath))
            {
                SBDebug.LogError("No level button for node path", nodePath.ToString());
                return new Bounds();
            }
            return _levelNodeButtons[nodePath].button.targetGraphic.bounds;
        }


        /// <summary>
        /// BuildingNodeButtonBuilder chooses the button for the building type and places it using
        /// the setup behaviour found by branch name and level. The two press signals become the two
        /// BuildingSelectionType values.
        /// </summary>
        private void SetupBuildingButtons(CityModel cityModel)
        {
            CityBackgroundRoot cityBackgroundRoot = SceneRoot.GetInstance<CityBackgroundRoot>();

            foreach (var nodePath in cityModel.GetBuildingsPaths())
            {
                var branchRootConfig = cityModel.GetBranchRootConfig(nodePath.branch);
                BuildingNodeSetupBehaviour setupBehaviour = cityBackgroundRoot.GetBuildingSetupBehaviour(branchRootConfig.branchName, nodePath.level);

                BaseBuildingNodeButton newButton = BuildingNodeButtonBuilder.Build(
                    new BuildingNodeButtonBuilder.Data()
                    {
                        type = cityModel.GetBuildingType(nodePath),
                        path = nodePath,
                        setupBehaviour = setupBehaviour,
                        buildingElementsConfig = buildingElementsConfig,
                        buildingInfoLabelPrefab = buildingInfoLabelPrefab
                    }
                );
                newButton.buttonPressed.AddListener(HandleBuildingButtonPressed);
                newButton.upgradeButtonPressed.AddListener(HandleBuildingUpgradeButtonPressed);
                _buildingButtons[nodePath] = newButton;
            }
        }

        private void HandleBuildingButtonPressed(NodePath nodePath)
        {
            buildingSelectedSignal.Dispatch(nodePath, BuildingSelectionType.Building);
        }

        private void HandleBuildingUpgradeButtonPressed(NodePath nodePath)
        {
            buildingSelectedSignal.Dispatch(nodePath, BuildingSelectionType.UpgradeButton);
        }

        /// <summary>
        /// Visibility starts from the main-branch blocker. Nodes that need builders then override
        /// it: while the ConstructionSites feature is locked they are always hidden. Otherwise they
        /// stay visible past the blocker once at least one builder has been collected for them.
        /// </summary>
        private void UpdateBuildingButtons(CityModel cityModel)
        {
            foreach (var kvp in _buildingButtons)
            {
                var nodePath = kvp.Key;
                var button = kvp.Value;

                BaseBuildingNodeButton.UpdateData updateData = default(BaseBuildingNodeButton.UpdateData);

                updateData.isVisible = IsBeforeVisibilityBlocker(cityModel, nodePath);
                updateData.isUnlocked = cityModel.IsBuildingUnlocked(nodePath);
                updateData.isBuilt = cityModel.IsBuildingBuilt(nodePath);
                if (cityModel.GetBuildersDependentNodeAt(nodePath) != null)
                {
                    updateData.buildable.buildersCollected = cityModel.GetAmountOfBuildersCollectedForBuilding(nodePath);
                    updateData.buildable.buildersNeeded = cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
                    updateData.buildable.builderType = cityModel.GetBuilderDependentConfig(nodePath).GetBuilderType();

                    if (!cityModel.IsFeatureUnlocked(application.GameFeatureType.ConstructionSites))
                    {
                        updateData.isVisible = false;
                    }
                    else if (!updateData.isVisible && updateData.buildable.buildersCollected > 0)
                    {
                        updateData.isVisible = true;
                    }
                }

                // Factory details are only gathered for built factories, and monument purchase
                // data only for unbuilt monuments. Otherwise those fields stay at their defaults.
                if (updateData.isBuilt && button.type == BuildingType.Factory)
                {
                    updateData.factory = GetFactoryData(cityModel, nodePath);
                }

                if (!updateData.isBuilt && button.type == BuildingType.Monument)
                {
                    updateData.monument = GetMonumentData(cityModel, nodePath);
                }

                button.UpdateVisualState(updateData);
            }
        }

        /// <summary>
        /// Throws UnityException when the factory config or its progress record is missing, so
        /// callers only ask for built factories.
        /// </summary>
        private BaseBuildingNodeButton.UpdateData.Factory GetFactoryData(CityModel cityModel, NodePath nodePath)
        {
            BaseBuildingNodeButton.UpdateData.Factory factoryData = default(BaseBuildingNodeButton.UpdateData.Factory);
            var factoryConfig = cityModel.cityConfig.GetFactoryNodeConfig(nodePath);
            var buildingProgress = cityModel.GetBuildingProgress(nodePath);
            if (factoryConfig == null)
            {
                throw new UnityException($"No factory found! At {nodePath}");
            }

            if (buildingProgress == null || buildingProgress.factoryProgress == null)
            {
                throw new UnityException($"Factory progress is not set! {nodePath}");
            }

            factoryData.producedResource = factoryConfig.producedResource;
            factoryData.upgradeTiers = factoryConfig.GetUpgradeTiers();
            factoryData.currentTierIndex = buildingProgress.factoryProgress.upgradeTierIndex;
            factoryData.lastTimeUsed = buildingProgress.factoryProgress.lastTimeUsed;
            factoryData.resourceDescription = resourceDescription;
            return factoryData;
        }

        /// <summary>
        /// canBuy is true when the player's current resources cover the monument's full build
        /// price.
        /// </summary>
        private BaseBuildingNodeButton.UpdateData.Monument GetMonumentData(CityModel cityModel, NodePath nodePath)
        {
            BaseBuildingNodeButton.UpdateData.Monument data = default(BaseBuildingNodeButton.UpdateData.Monument);
            var monumentNodeConfig = cityModel.cityConfig.GetMonumentNodeConfig(nodePath);
            ResourceCollection buildPrice = monumentNodeConfig.GetBuildPrice();

            data.canBuy = cityModel.GetResources().ContainsResourceCollection(buildPrice);
            return data;
        }

        public Bounds GetBuildingNodeBounds(NodePath nodePath)
        {
            if (!_buildingButtons.ContainsKey(nodePath))
            {
                SBDebug.LogError("No building button for node path", nodePath.ToString());
                return new Bounds();
            }
            return _buildingButtons[nodePath].GetBounds();
        }

        private void CacheMainBranchVisibilityBlocker(CityModel cityModel)
        {
            _mainBranchVisibilityBlocker = FindFirstUnbuiltBlocker(cityModel, BranchConstants.MAIN_BRANCH);
        }

        /// <summary>
        /// Blocking configs are sorted by ascending level, so the first unbuilt one on the branch
        /// is the lowest. For example, with blockers at levels 4 and 9 and level 4 built, the
        /// result is level 9. With none unbuilt, a default NodePath is returned.
        /// </summary>
        private NodePath FindFirstUnbuiltBlocker(CityModel cityModel, int branch)
        {
            List<BaseCityNodeConfig> blockingConfigs =cityModel.cityConfig.GetBlockingConfigs();

            blockingConfigs.Sort((b1, b2) => b1.path.level.CompareTo(b2.path.level));
            
            foreach (var blockingConfig in blockingConfigs)
            {
                if (blockingConfig.path.branch == branch && !cityModel.IsBuildingBuilt(blockingConfig.path))
                {
                    return blockingConfig.path;
                }
            }

            return new NodePath();
        }

        /// <summary>
        /// Side-branch nodes are judged by the main-branch level of their branch root. The
        /// comparison is inclusive. With the blocker at level 5, main nodes up to level 5 and
        /// branches rooted at levels up to 5 stay visible, while level 6 is hidden. An invalid
        /// blocker means nothing is hidden.
        /// </summary>
        private bool IsBeforeVisibilityBlocker(CityModel cityModel, NodePath nodePath)
        {
            if (nodePath.branch != BranchConstants.MAIN_BRANCH)
            {
                nodePath = cityModel.cityConfig.GetRootPathOfBranch(nodePath.branch);
            }
            
            return ! _mainBranchVisibilityBlocker.IsValid() || nodePath.level <= _mainBranchVisibilityBlocker.level;
        }

        /// <summary>
        /// Returns the Coroutine so callers can yield until the animation ends.
        /// </summary>
        public Coroutine PlayBuildingConstructionAnimation(NodePath nodePath)
        {
            return StartCoroutine(PlayBuildingConstructionAnimationRoutine(nodePath));
        }

        private IEnumerator PlayBuildingConstructionAnimationRoutine(NodePath nodePath)
        {
            BaseBuildingNodeButton button = _buildingButtons[nodePath];
            // Trader buildings get no construction animation, so the coroutine finishes at once.
            if (button.type != BuildingType.Trader)
            {
                yield return Instantiate(buildingConstructionAnimationPrefab).PlayOnBuilding(button);
            }
        }
	}
}
