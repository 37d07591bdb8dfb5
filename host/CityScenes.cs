using System.Collections.Generic;
using System.IO;
using System.Linq;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.world;
using UnityEngine;
using UnityEngine.SceneManagement;

// The city's scenes: each city's background (ContentListing), holding CityBackgroundRoot and the markers that its
// scene file would hold, one per node of the city config, at placeholder places; and "World".
static class CityScenes
{
	// World units: levels climb a branch, branches stand side by side, a building stands right of its level.
	const float LevelSpacing = 1.5f;
	const float BranchSpacing = 4f;
	const float BuildingOffset = 1.5f;
	const float ProgressBarHeight = 0.8f;
	const float PlaneMargin = 3f;

	public static void Register()
	{
		var listing = Resources.Load<ContentListingWrapper>("ContentListing");
		foreach (var city in listing.contentListing.cities)
		{
			string cityId = city.cityId;
			Player.RegisterScene(city.cityBackgroundId, new[] { typeof(CityBackgroundRoot) }, scene => BuildMarkers(scene, cityId));
		}
		Player.RegisterScene("World", typeof(WorldContextBootstrap), typeof(WorldRoot));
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
		var root = scene.GetRootGameObjects().Select(go => go.GetComponent<CityBackgroundRoot>()).First(r => r != null);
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
			setup.buildingRenderer = Child(setupObject.transform, "building", Vector3.zero).AddComponent<SpriteRenderer>();
			foreach (var type in building.elements)
			{
				var offset = type == BuildingElementType.ResourceProgressBar ? new Vector3(0f, ProgressBarHeight, 0f) : Vector3.zero;
				var elementGizmo = Child(setupObject.transform, type.ToString(), offset).AddComponent<BuildingElementGizmo>();
				elementGizmo.type = type;
				setup.gizmos.Add(elementGizmo);
			}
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

	static GameObject Child(Transform parent, string name, Vector3 localPosition)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}
}
