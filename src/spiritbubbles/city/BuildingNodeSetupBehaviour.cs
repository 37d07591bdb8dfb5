/*
 * Placeholder component placed on a building node in the scene. It carries the branch name and
 * level that identify the node, its renderer, the sprite for the used state and the gizmo markers
 * that are later replaced by real elements. It also resolves factory progress bar icons through an
 * injected resource description config.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
  [SelectionBase]
  public class BuildingNodeSetupBehaviour : MonoBehaviour
  {
    public List<BuildingElementGizmo> gizmos = new List<BuildingElementGizmo>();

    public string branchName;
    public int level;
    public SpriteRenderer buildingRenderer;
    public Sprite usedBuildingSprite;

    private IResourceDescriptionConfig _resourceDescriptionConfig;

    public void SetResourceDescriptionConfig(IResourceDescriptionConfig config)
    {
      _resourceDescriptionConfig = config;
    }

    /// <summary>
    /// Needs SetResourceDescriptionConfig first, or the config field is null; a description without
    /// an icon throws instead of returning null.
    /// </summary>
    public Sprite GetFactoryProgressBarIcon(Resource.Type resourceType)
    {
      Sprite icon = _resourceDescriptionConfig.GetDescriptionForType(resourceType).factoryProgressBarIcon;
      if (icon == null)
      {
        throw new UnityException("Icon is missing for type " + resourceType);
      }

      return icon;
    }
  }
}
