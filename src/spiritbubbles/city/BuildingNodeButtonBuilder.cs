/*
 * Turns a scene-authored building placeholder into a live building button. Build adds the button
 * subclass matching the building type to the placeholder's GameObject. It replaces each gizmo
 * marker with an instance of the prefab configured for that marker's element type. It then wires
 * click buttons onto the building sprite and, for factories, onto the progress bar's upgrade
 * sprite, and hands everything to the button's Setup. The placeholder's gizmos and setup component
 * are destroyed last, after their data has been read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
  public static class BuildingNodeButtonBuilder
  {
    /// <summary>
    /// Inputs for one build: the setup behaviour is the scene placeholder being converted, and the
    /// elements config maps each gizmo's element type to the prefab to instantiate.
    /// </summary>
    public struct Data
    {
      public BuildingType type;
      public NodePath path;
      public BuildingNodeSetupBehaviour setupBehaviour;
      public BuildingElementsConfig buildingElementsConfig;
      public BuildingInfoLabel buildingInfoLabelPrefab;
    }

    public static BaseBuildingNodeButton Build(Data data)
    {
      GameObject gameObject = data.setupBehaviour.gameObject;

      BaseBuildingNodeButton button = AddBuildingComponentForType(gameObject, data.type);
      // The elements must exist before the factory upgrade button is wired, since that button
      // lives on the instantiated progress bar.
      Dictionary<BuildingElementType, GameObject> buildingElements = PrepareBuildingElements(data);

      Collider2DButton upgradeButton = SetupFactoryUpgradeButton(data, buildingElements);
      Collider2DButton colliderButton = AddCollider2DButton(gameObject, data.setupBehaviour.buildingRenderer);

      // Declared without new, so every field must be assigned before Setup is called; a field
      // added to SetupData without an assignment here fails to compile.
      BaseBuildingNodeButton.SetupData setupData;
      setupData.buildingRenderer = data.setupBehaviour.buildingRenderer;
      setupData.button = colliderButton;
      setupData.upgradeButton = upgradeButton;
      setupData.path = data.path;
      setupData.type = data.type;
      setupData.buildingElements = buildingElements;
      setupData.usedBuildingSprite = data.setupBehaviour.usedBuildingSprite;
      setupData.buildingInfoLabelPrefab = data.buildingInfoLabelPrefab;
      button.Setup(setupData);

      // Runs after Setup because the setup behaviour supplies the renderer and sprite read above;
      // Unity's Destroy is deferred to the end of the frame, so the objects still exist for the
      // rest of this call.
      Cleanup(data.setupBehaviour);
      return button;
    }

    private static BaseBuildingNodeButton AddBuildingComponentForType(GameObject gameObject, BuildingType buildingType)
    {
      BaseBuildingNodeButton button = null;

      switch (buildingType)
      {
        case BuildingType.Monument:
          button = gameObject.AddComponent<MonumentNodeButton>();
          break;
        case BuildingType.Restaurant:
          button = gameObject.AddComponent<RestaurantNodeButton>();
          break;
        case BuildingType.Trader:
          button = gameObject.AddComponent<TraderNodeButton>();
          break;
        case BuildingType.Roadblock:
          button = gameObject.AddComponent<RoadblockNodeButton>();
          break;
        case BuildingType.Factory:
          button = gameObject.AddComponent<FactoryNodeButton>();
          break;
        default:
          // Any type without a case here, such as a newly added enum value, makes Build throw
          // before any prefab is instantiated.
          throw new UnityException("Unknown buidling type: " + buildingType);
      }

      return button;
    }

    private static Dictionary<BuildingElementType, GameObject> PrepareBuildingElements(Data data)
    {
      Dictionary<BuildingElementType, GameObject> buildingElements = new Dictionary<BuildingElementType, GameObject>();

      foreach (BuildingElementGizmo gizmo in data.setupBehaviour.gizmos)
      {
        // The config entry decides the prefab; the instance takes the gizmo's parent and world
        // position, so it sits where the marker was placed.
        GameObject instantiated = Object.Instantiate(data.buildingElementsConfig.GetEntryForType(gizmo.type).prefab);

        instantiated.transform.SetParent(gizmo.transform.parent);
        instantiated.transform.position = gizmo.transform.position;

        // Add throws on a second gizmo with the same element type, so each type may appear at most
        // once per building.
        buildingElements.Add(gizmo.type, instantiated);

        // Removes only the gizmo component; its GameObject is destroyed later in Cleanup.
        Object.Destroy(gizmo);
      }

      return buildingElements;
    }

    private static Collider2DButton SetupFactoryUpgradeButton(Data data, Dictionary<BuildingElementType, GameObject> buildingElements)
    {
      Collider2DButton upgradeButton = null;
      if (data.type == BuildingType.Factory)
      {
        // A factory must have a ResourceProgressBar element, otherwise this dictionary lookup
        // throws.
        SpriteRenderer spriteRenderer = buildingElements[BuildingElementType.ResourceProgressBar].GetComponent<ResourceProgressBar>().upgradeButtonRenderer;
        upgradeButton = AddCollider2DButton(spriteRenderer.gameObject, spriteRenderer);
      }

      return upgradeButton;
    }

    private static Collider2DButton AddCollider2DButton(GameObject buttonGameObject, SpriteRenderer renderer)
    {
      Collider2DButton button = buttonGameObject.AddComponent<Collider2DButton>();
      button.targetGraphic = renderer;
      // The sprite the renderer holds at build time becomes the button's normal sprite.
      button.normalSprite = renderer.sprite;
      return button;
    }

    private static void Cleanup(BuildingNodeSetupBehaviour setupBehaviour)
    {
      foreach (BuildingElementGizmo gizmo in setupBehaviour.gizmos)
      {
        Object.Destroy(gizmo.gameObject);
      }

      Object.Destroy(setupBehaviour);
    }
  }
}
