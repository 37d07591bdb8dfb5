/*
 * Restaurant button that shows the building once built and a construction site with builder
 * progress otherwise; it stays clickable whenever the node is visible.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
  public class RestaurantNodeButton : BaseBuildingNodeButton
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
          ConstructionSite constructionSite = _buildingElements[BuildingElementType.ConstructionSite].GetComponent<ConstructionSite>();
          SetBuildingElementActive(constructionSite.gameObject);

          // The label reads collected over needed, e.g. "3/5" in the Normal state and "5/5" once
          // Ready.
          constructionSite.progressLabel.text = data.buildable.buildersCollected + "/" + data.buildable.buildersNeeded;
          constructionSite.SetupBuilderIcon(data.buildable.builderType);
          // Reaching the needed builder count switches the site to the ready state.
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
