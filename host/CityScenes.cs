using System.Collections.Generic;
using System.IO;
using System.Linq;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.world;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

// The city's scenes: each city's background (ContentListing), holding CityBackgroundRoot and the markers that its
// scene file would hold, one per node of the city config, at placeholder places; "World"; and the city dialogs whose
// scene files hold parts that the game reaches only through lists or fixed texts.
static class CityScenes
{
	// World units: levels climb a branch, branches stand side by side, a building stands right of its level.
	const float LevelSpacing = 1.5f;
	const float BranchSpacing = 4f;
	const float BuildingOffset = 1.5f;
	const float ProgressBarHeight = 0.8f;
	const float PlaneMargin = 3f;
	// The dialogs show up to three tiers (levels, factory upgrades) and up to three entries a trader side.
	const int Tiers = 3;

	public static void Register()
	{
		var listing = Resources.Load<ContentListingWrapper>("ContentListing");
		foreach (var city in listing.contentListing.cities)
		{
			string cityId = city.cityId;
			Player.RegisterScene(city.cityBackgroundId, new[] { typeof(CityBackgroundRoot), typeof(CityBuildingArt) }, scene => BuildMarkers(scene, cityId));
		}
		Player.RegisterScene("World", typeof(WorldContextBootstrap), typeof(WorldRoot));

		Player.RegisterScene(nameof(CityStartLevelDialogRoot), new[] { typeof(CityStartLevelDialogRoot), typeof(CityDialogParts) },
			scene => BuildStartLevelDialog(Get<CityStartLevelDialogRoot>(scene), Get<CityDialogParts>(scene)));
		Player.RegisterScene(nameof(CityStartLevelDialogNoTiersRoot), new[] { typeof(CityStartLevelDialogNoTiersRoot), typeof(CityDialogParts) },
			scene => BuildStartLevelDialog(Get<CityStartLevelDialogNoTiersRoot>(scene), Get<CityDialogParts>(scene)));
		Player.RegisterScene(nameof(UpgradeFactoryDialogRoot), new[] { typeof(UpgradeFactoryDialogRoot), typeof(CityDialogParts) }, BuildUpgradeFactoryDialog);
		Player.RegisterScene(nameof(TraderDialogRoot), new[] { typeof(TraderDialogRoot), typeof(CityDialogParts) }, BuildTraderDialog);
		Player.RegisterScene(nameof(BuildMonumentDialogRoot), new[] { typeof(BuildMonumentDialogRoot), typeof(CityDialogParts) },
			scene => MarkMissingResources(Get<BuildMonumentDialogRoot>(scene).notEnoughPanelResourceList, Get<CityDialogParts>(scene)));
		Player.RegisterScene(nameof(MapSettingsDialogRoot), new[] { typeof(MapSettingsDialogRoot) }, BuildSettingsDialog);
		Player.RegisterScene(nameof(DebugListOfScreensRoot), new[] { typeof(DebugListOfScreensRoot) },
			scene => Child(Get<DebugListOfScreensRoot>(scene).buttonPrefab.transform, "label", Vector3.zero).AddComponent<Text>());
		Player.RegisterScene(nameof(DebugOptionsRoot), new[] { typeof(DebugOptionsRoot) }, BuildDebugOptions);
		Player.RegisterScene(nameof(DebugOptionsABTestsRoot), new[] { typeof(DebugOptionsABTestsRoot) }, BuildABTests);
		Player.RegisterScene(nameof(EndOfContentDialogRoot), new[] { typeof(EndOfContentDialogRoot) },
			scene => Get<EndOfContentDialogRoot>(scene).label.text = L.Format(LocaKeys.CITY_end_of_content_dialog));
	}

	// The rewards panel holds an entry per tier; its lock and check marks are drawn.
	static void BuildStartLevelDialog(CityStartLevelDialogRoot root, CityDialogParts parts)
	{
		var panel = root.rewardsPanel;
		for (int tier = 1; tier <= Tiers; tier++)
		{
			var entry = Object.Instantiate(parts.rewardsEntryPrefab, panel.transform);
			entry.name = "rewardsTier" + tier;
			Draw(entry.lockIcon, parts);
			Draw(entry.checkmarkIcon, parts);
			panel.entries.Add(entry);
		}
	}

	// A panel per upgrade tier, its purchase check mark drawn.
	static void BuildUpgradeFactoryDialog(Scene scene)
	{
		var root = Get<UpgradeFactoryDialogRoot>(scene);
		var parts = Get<CityDialogParts>(scene);
		for (int tier = 1; tier <= Tiers; tier++)
		{
			var panel = Object.Instantiate(parts.tierPanelPrefab, root.transform);
			panel.name = "upgradeTier" + tier;
			Draw(panel.checkmark, parts);
			root.tierPanels.Add(panel);
		}
	}

	// Left and right panels for one to three entries a side; the request list marks what is missing.
	static void BuildTraderDialog(Scene scene)
	{
		var root = Get<TraderDialogRoot>(scene);
		root.leftPanels = new RectTransform[Tiers];
		root.rightPanels = new RectTransform[Tiers];
		for (int i = 0; i < Tiers; i++)
		{
			root.leftPanels[i] = (RectTransform)Child(root.transform, "leftPanel" + (i + 1), Vector3.zero).transform;
			root.rightPanels[i] = (RectTransform)Child(root.transform, "rightPanel" + (i + 1), Vector3.zero).transform;
		}
		MarkMissingResources(root.requestResourceList, Get<CityDialogParts>(scene));
	}

	// Each element of the list carries a mark that shows while its resource is missing; the template's starts hidden.
	static void MarkMissingResources(ResourceListPanel list, CityDialogParts parts)
	{
		var mark = Child(list.elementPrefab.transform, "missingMark", Vector3.zero);
		Draw(mark, parts);
		mark.SetActive(false);
		list.elementPrefab.showIfMissingElements = new[] { mark };
	}

	static void Draw(GameObject go, CityDialogParts parts)
	{
		go.AddComponent<Image>().sprite = parts.markSprite;
	}

	// The help buttons sit on the help panel and the language button on the language panel, which the flags hide.
	static void BuildSettingsDialog(Scene scene)
	{
		var root = Get<MapSettingsDialogRoot>(scene);
		root.helpshiftFaqButton.transform.SetParent(root.helpshiftPanel, false);
		root.helpshiftHelpButton.transform.SetParent(root.helpshiftPanel, false);
		root.languageButton.transform.SetParent(root.languagePanel, false);
		root.languageButtonLabel.transform.SetParent(root.languageButton.transform, false);
	}

	// A button per resource type gives 100 of it (Common, Rare, Epic); a button per tier count beats the typed levels with
	// that many tiers; a toggle per debug option that the game reads; the build info and the backend's user id.
	static void BuildDebugOptions(Scene scene)
	{
		var root = Get<DebugOptionsRoot>(scene);
		foreach (var type in new[] { "Common", "Rare", "Epic" })
			root.resourceCheatsButtons.Add(Child(root.transform, "give" + type + "Button", Vector3.zero).AddComponent<Button>());
		for (int tiers = 1; tiers <= Tiers; tiers++)
			root.beatLevelsButtons.Add(Child(root.transform, "beatLevelsTier" + tiers + "Button", Vector3.zero).AddComponent<Button>());
		foreach (var option in new[] { "skipMetagameTutorials", "dontUseLives" })
		{
			var toggle = Child(root.transform, option + "Toggle", Vector3.zero);
			toggle.AddComponent<Toggle>();
			toggle.AddComponent<DebugOptionsUIToggle>().propertyName = option;
		}
		Child(root.transform, "buildInfoLabel", Vector3.zero).AddComponent<Text>().gameObject.AddComponent<DebugOptionsBuildInfoLabel>();
		Child(root.transform, "sbsUserIdInput", Vector3.zero).AddComponent<InputField>().gameObject.AddComponent<DebugOptionsSBSUserIdInput>();
	}

	// An A/B test's group buttons lie in its toggle, which holds their toggle group.
	static void BuildABTests(Scene scene)
	{
		var test = Get<DebugOptionsABTestsRoot>(scene).togglePrefab;
		test.groupButtonPrefab.transform.SetParent(test.transform, false);
		test.groupButtonPrefab.GetComponent<Toggle>().group = test.gameObject.AddComponent<ToggleGroup>();
	}

	// The city config from its bundle folder, read now through the engine's bundle loading (WWW opens the folder at once).
	static CityConfig LoadCityConfig(string cityId)
	{
		string folder = Path.Combine(Application.streamingAssetsPath, AssetBundleNaming.CityConfigAssetBundle(cityId));
		AssetBundle bundle = WWW.LoadFromCacheOrDownload(folder, 0).assetBundle;
		if (bundle == null)
			return null;
		CityConfig config = bundle.LoadAllAssets<CityConfigWrapper>()[0].config;
		bundle.Unload(true);
		return config;
	}

	static void BuildMarkers(Scene scene, string cityId)
	{
		var root = Get<CityBackgroundRoot>(scene);
		var art = Get<CityBuildingArt>(scene);
		LayOutProgressBar(art);
		CityConfig config = LoadCityConfig(cityId);
		if (config == null)
		{
			Debug.LogError("City background: no city config for " + cityId);
			return;
		}

		var positions = new Dictionary<NodePath, Vector3>();
		var nodes = config.levelNodes.Select(n => n.path).Concat(BuildingElements(config).Select(b => b.path)).Distinct().ToList();
		foreach (var path in nodes)
			positions[path] = Position(config, path);
		// Centred on the plane, whose size bounds the camera.
		var bounds = new Bounds(positions.Values.FirstOrDefault(), Vector3.zero);
		foreach (var position in positions.Values)
			bounds.Encapsulate(position + new Vector3(BuildingOffset, 0f, 0f));
		Vector3 centre = bounds.center;
		root.planeCollider.size = new Vector2(bounds.size.x + 2f * PlaneMargin, bounds.size.y + 2f * PlaneMargin);

		foreach (var levelNode in config.levelNodes)
		{
			var gizmo = Child(root.transform, "LevelNode_" + levelNode.path, positions[levelNode.path] - centre).AddComponent<LevelNodeButtonGizmo>();
			gizmo.branchName = BranchName(config, levelNode.path.branch);
			gizmo.level = levelNode.path.level;
		}
		foreach (var building in BuildingElements(config))
		{
			var setupObject = Child(root.transform, building.kind + "_" + building.path,
				positions[building.path] - centre + new Vector3(BuildingOffset, 0f, 0f));
			var setup = setupObject.AddComponent<BuildingNodeSetupBehaviour>();
			setup.branchName = BranchName(config, building.path.branch);
			setup.level = building.path.level;
			setup.buildingRenderer = Child(setupObject.transform, building.kind + "Building_" + building.path, Vector3.zero).AddComponent<SpriteRenderer>();
			setup.buildingRenderer.sprite = art.buildingSprite;
			setup.usedBuildingSprite = art.usedBuildingSprite;
			foreach (var type in building.elements)
			{
				var offset = type == BuildingElementType.ResourceProgressBar ? new Vector3(0f, ProgressBarHeight, 0f) : Vector3.zero;
				var elementGizmo = Child(setupObject.transform, type.ToString(), offset).AddComponent<BuildingElementGizmo>();
				elementGizmo.type = type;
				setup.gizmos.Add(elementGizmo);
			}
		}
	}

	// The factories' progress bar (a prefab of the City scene's building elements) marks the capacity of each tier but the
	// last with a separator: the first drawn as reached, the second as locked until the last tier.
	static void LayOutProgressBar(CityBuildingArt art)
	{
		var map = Object.FindObjectOfType<CityMapBehaviour>();
		var bar = map.buildingElementsConfig.GetEntryForType(BuildingElementType.ResourceProgressBar).prefab.GetComponent<ResourceProgressBar>();
		if (bar.capacitySeparators.Count > 0)
			return;
		foreach (var sprite in new[] { art.separatorSprite, art.lockedSeparatorSprite })
		{
			var separator = Child(bar.transform, "capacitySeparator", Vector3.zero).AddComponent<SpriteRenderer>();
			separator.sprite = sprite;
			bar.capacitySeparators.Add(separator);
		}
	}

	// Each building of the config with the elements its button shows (monument: crime scene; restaurant and factory:
	// construction site; roadblock: blocking construction site; trader: hidden building indicator; factory: its bar).
	static IEnumerable<(NodePath path, string kind, BuildingElementType[] elements)> BuildingElements(CityConfig config)
	{
		foreach (var node in config.monuments)
			yield return (node.path, "Monument", new[] { BuildingElementType.CrimeScene });
		foreach (var node in config.restaurants)
			yield return (node.path, "Restaurant", new[] { BuildingElementType.ConstructionSite });
		foreach (var node in config.roadblocks)
			yield return (node.path, "Roadblock", new[] { BuildingElementType.BlockingConstructionSite });
		foreach (var node in config.traders)
			yield return (node.path, "Trader", new[] { BuildingElementType.HiddenBuildingIndicator });
		foreach (var node in config.factories)
			yield return (node.path, "Factory", new[] { BuildingElementType.ConstructionSite, BuildingElementType.ResourceProgressBar });
	}

	static string BranchName(CityConfig config, int branch)
	{
		var branchRoot = config.branchRoots.Find(b => b.branch == branch);
		return branchRoot != null ? branchRoot.branchName : "branch" + branch;
	}

	// Branch 1 climbs from level 1 at the bottom; another branch climbs beside it from the height of its root.
	static Vector3 Position(CityConfig config, NodePath path)
	{
		if (path.branch == 1)
			return new Vector3(0f, (path.level - 1) * LevelSpacing, 0f);
		var branchRoot = config.branchRoots.Find(b => b.branch == path.branch);
		float rootHeight = branchRoot != null && branchRoot.root.branch != path.branch ? Position(config, branchRoot.root).y : 0f;
		return new Vector3((path.branch - 1) * BranchSpacing, rootHeight + path.level * LevelSpacing, 0f);
	}
}

// The art of the background's buildings: each building's own sprite, a trader's once used, and the factory bar's
// separators.
class CityBuildingArt : MonoBehaviour
{
	public Sprite buildingSprite;
	public Sprite usedBuildingSprite;
	public Sprite separatorSprite;
	public Sprite lockedSeparatorSprite;
}

// The prefabs of the city dialogs' tier entries and the sprite of their marks (lock, check, missing).
class CityDialogParts : MonoBehaviour
{
	public EpisodeRewardsPanelEntry rewardsEntryPrefab;
	public UpgradeFactoryTierPanel tierPanelPrefab;
	public Sprite markSprite;
}
