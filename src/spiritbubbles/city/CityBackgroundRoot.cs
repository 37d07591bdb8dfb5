/*
 * Indexes the building placeholders and level node gizmos found under a city background, keyed by
 * branch name and level, and serves lookups for them. Each Prepare method must run before its
 * matching Get method, which throws for any key not indexed. The Prepare methods also refuse
 * duplicate keys, and the dictionaries persist, so a second call on the same root throws.
 * Preparing buildings also hands the resource description config to each placeholder.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
  public class CityBackgroundRoot : SceneRoot
  {
    public BoxCollider2D planeCollider;
    public BuildingElementsPrefabsHolder buildingElementsPrefabsHolder;

    private Dictionary<string, BuildingNodeSetupBehaviour> _buildingSetupBehaviours = new Dictionary<string, BuildingNodeSetupBehaviour>();
    private Dictionary<string, LevelNodeButtonGizmo> _levelNodeGizmos = new Dictionary<string, LevelNodeButtonGizmo>();

    public void PrepareLevelNodeSetupBehaviours()
    {
      // GetComponentsInChildren skips inactive objects by default, so disabled nodes are not
      // indexed.
      foreach (var gizmo in GetComponentsInChildren<LevelNodeButtonGizmo>().ToList())
      {
        var key = GetKey(gizmo.branchName, gizmo.level);
        if (_levelNodeGizmos.ContainsKey(key))
        {
          throw new UnityException("City background has more than one node with key: " + key);
        }

        _levelNodeGizmos[key] = gizmo;
      }
    }

    public void PrepareBuildingSetupBehaviours(IResourceDescriptionConfig resourceDescriptionConfig)
    {
      foreach (BuildingNodeSetupBehaviour setup in GetComponentsInChildren<BuildingNodeSetupBehaviour>().ToList())
      {
        var key = GetKey(setup.branchName, setup.level);
        if (_buildingSetupBehaviours.ContainsKey(key))
        {
          throw new UnityException("City background has more than one node with key: " + key);
        }

        _buildingSetupBehaviours[key] = setup;

        setup.SetResourceDescriptionConfig(resourceDescriptionConfig);
      }
    }

    public BuildingNodeSetupBehaviour GetBuildingSetupBehaviour(string branchName, int level)
    {
      string key = GetKey(branchName, level);
      // A missing key throws rather than returning null, so callers get either a placeholder or an
      // exception.
      if (!_buildingSetupBehaviours.ContainsKey(key))
      {
        throw new UnityException("Can't find building with key: " + key);
      }

      return _buildingSetupBehaviours[key];
    }

    public LevelNodeButtonGizmo GetLevelNodeButtonGizmo(string branchName, int level)
    {
      string key = GetKey(branchName, level);
      if (!_levelNodeGizmos.ContainsKey(key))
      {
        throw new UnityException("Can't find level node with key: " + key);
      }

      return _levelNodeGizmos[key];
    }

    public BoxCollider2D GetPlaneCollider()
    {
      return planeCollider;
    }

    /// <summary>
    /// Concatenates with no separator, e.g. branch "Main" and level 2 give "Main2".
    /// </summary>
    private string GetKey(string branchName, int level)
    {
      return branchName + level;
    }
  }
}
