/*
 * Roadblock button that shows the building once built and otherwise a blocking construction site
 * with builder progress; it is clickable whenever visible.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
  public class RoadblockNodeButton : BaseBuildingNodeButton
  {
    protected override void ShowNecessaryVisuals(UpdateData data)
    {
      ResetBuildingElements();

      if (data.isVisible)
      {
        if (data.isBuilt)
        {
          SetBuildingRendererActive();
        }
        else
        {
          // Uses the blocking construction site element rather than the regular one used by
          // restaurants and factories, so roadblock nodes need that gizmo.
          ConstructionSite constructionSite = _buildingElements[BuildingElementType.BlockingConstructionSite].GetComponent<ConstructionSite>();
          SetBuildingElementActive(constructionSite.gameObject);

          constructionSite.progressLabel.text = data.buildable.buildersCollected + "/" + data.buildable.buildersNeeded;
          constructionSite.SetupBuilderIcon(data.buildable.builderType);
          // Ready once the collected builders reach the needed count, e.g. 4 of 4; 3 of 4 stays
          // Normal.
          ConstructionSite.State state = data.buildable.buildersCollected < data.buildable.buildersNeeded ? ConstructionSite.State.Normal : ConstructionSite.State.Ready;
          constructionSite.SetupState(state);
        }
        _button.interactable = true;
      }
      else
      {
        _button.interactable = false;
      }
    }
  }
}
