/*
 * Facade for the city map screen that ties together the background, the map nodes and the pinch
 * zoom camera, and re-publishes node selections. AddBackground indexes the background's nodes and
 * sets up the zoom from the background's plane collider size. LoadVisuals creates the map nodes
 * from the model and forwards their level and building selection signals through this engine's own
 * signals. Focus and screen-rect queries look up a node's world bounds on the map and pass them to
 * the zoom camera.
 */
using MapSystem;
using MapSystem.Common;
using UnityEngine;
using alsanor.spiritbubbles.all.resources;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
  public class CityEngine : BaseEngine, ICityEngine
  {
    public PinchZoomBehaviour pinchZoom;
    public Transform backgroundContainer;
    public CityMapBehaviour cityMap;

    /// <summary>
    /// Dispatched with the node path whenever the map reports a level selection, once LoadVisuals
    /// has subscribed the handler.
    /// </summary>
    public Alsanor.Signals.Signal<NodePath> LevelSelectedSignal { get; private set; }
    public Alsanor.Signals.Signal<NodePath, BuildingSelectionType> BuildingSelectedSignal { get; private set; }

    public CityEngine()
    {
      LevelSelectedSignal = new Alsanor.Signals.Signal<NodePath>();
      BuildingSelectedSignal = new Alsanor.Signals.Signal<NodePath, BuildingSelectionType>();
    }

    public void LoadVisuals(CityModel cityModel)
    {
      cityMap.CreateNodes(cityModel);

      cityMap.levelSelectedSignal.AddListener(HandleLevelSelected);
      cityMap.buildingSelectedSignal.AddListener(HandleBuildingSelected);
    }

    public void UpdateCity(CityModel cityModel)
    {
      cityMap.UpdateNodes(cityModel);
    }

    public void AddBackground(CityBackgroundRoot backgroundRoot, IResourceDescriptionConfig resourceDescriptionConfig)
    {
      backgroundRoot.PrepareLevelNodeSetupBehaviours();
      backgroundRoot.PrepareBuildingSetupBehaviours(resourceDescriptionConfig);

      backgroundRoot.transform.SetParent(backgroundContainer);
      backgroundRoot.transform.localPosition = Vector3.zero;

      BoxCollider2D planeCollider = backgroundRoot.GetPlaneCollider();
      // Only the collider's size is used, passed to the pinch zoom below; the collider itself is
      // left disabled.
      planeCollider.enabled = false;

      pinchZoom.Setup(planeCollider.size);
    }

    public void SetPinchZoomEnabled(bool isEnabled)
    {
      pinchZoom.enabled = isEnabled;
    }

    public Coroutine FocusOnLevelNode(NodePath nodePath, float duration)
    {
      // Centres on the middle of the node's world bounds and returns the coroutine the zoom
      // behaviour produces.
      return pinchZoom.FocusOnPosition(cityMap.GetLevelNodeBounds(nodePath).center, duration);
    }

    public Coroutine FocusOnBuildingNode(NodePath nodePath, float duration)
    {
      return pinchZoom.FocusOnPosition(cityMap.GetBuildingNodeBounds(nodePath).center, duration);
    }

    public Rect ScreenRectOfLevelNode(NodePath nodePath)
    {
      return WorldBoundsToScreen(cityMap.GetLevelNodeBounds(nodePath));
    }

    public Rect ScreenRectOfBuildingNode(NodePath nodePath)
    {
      return WorldBoundsToScreen(cityMap.GetBuildingNodeBounds(nodePath));
    }

    /// <summary>
    /// Projects the bounds' min and max corners and uses their difference as the size; e.g. screen
    /// points (10,20) and (110,70) give a rect at (10,20) that is 100 wide and 50 high. The z depth
    /// from WorldToScreenPoint is dropped when the vectors convert to Vector2.
    /// </summary>
    private Rect WorldBoundsToScreen(Bounds bounds)
    {
      var screenMin = pinchZoom.targetCamera.WorldToScreenPoint(bounds.min);
      var screenMax = pinchZoom.targetCamera.WorldToScreenPoint(bounds.max);

      return new Rect(screenMin, screenMax - screenMin);
    }

    public void ShowInfoLabel(string text, float duration, NodePath buildingPath)
    {
      cityMap.ShowInfoLabel(text, duration, buildingPath);
    }

    private void HandleLevelSelected(NodePath nodePath)
    {
      LevelSelectedSignal.Dispatch(nodePath);
    }

    private void HandleBuildingSelected(NodePath nodePath, BuildingSelectionType selectionType)
    {
      BuildingSelectedSignal.Dispatch(nodePath, selectionType);
    }

    public Coroutine PlayBuildingConstructionAnimation(NodePath nodePath)
    {
      return cityMap.PlayBuildingConstructionAnimation(nodePath);
    }
  }
}
