/*
 * City map engine: loads and updates visuals from a CityModel, adds a background, toggles pinch
 * zoom, focuses on level or building nodes, gives their screen rects, and signals node selections.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public interface ICityEngine : IBaseEngine
    {
        void LoadVisuals(CityModel cityModel);
        void UpdateCity(CityModel cityModel);
        void AddBackground(CityBackgroundRoot backgroundRoot, IResourceDescriptionConfig resourceDescriptionConfig);
        void SetPinchZoomEnabled(bool isEnabled);

        /// <summary>
        /// Callers can yield on the returned Coroutine; the duration is passed in by the caller.
        /// </summary>
        Coroutine FocusOnLevelNode(NodePath nodePath, float duration);
        Coroutine FocusOnBuildingNode(NodePath nodePath, float duration);
        
        Rect ScreenRectOfLevelNode(NodePath nodePath);
        Rect ScreenRectOfBuildingNode(NodePath nodePath);
        void ShowInfoLabel(string text, float duration, NodePath buildingPath);
        Coroutine PlayBuildingConstructionAnimation(NodePath nodePath);
        
        Signal<NodePath> LevelSelectedSignal { get; }
        /// <summary>
        /// Carries the node path and whether the building or its upgrade button was picked.
        /// </summary>
        Signal<NodePath, BuildingSelectionType> BuildingSelectedSignal { get; }
    }
}
