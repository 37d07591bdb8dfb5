/*
 * Monument button that shows the finished building once built and a crime scene otherwise. The
 * crime scene is Locked and the button not clickable while the monument is locked; it is Ready
 * when the monument can be bought and Normal otherwise.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
  public class MonumentNodeButton : BaseBuildingNodeButton
  {
    protected override void ShowNecessaryVisuals(UpdateData data)
    {
      ResetBuildingElements();

      if (data.isVisible)
      {
        // Fetched before the branches, so a visible monument must have a CrimeScene element even
        // when it is built.
        CrimeScene crimeScene = _buildingElements[BuildingElementType.CrimeScene].GetComponent<CrimeScene>();

        if (data.isUnlocked)
        {
          if (data.isBuilt)
          {
            SetBuildingRendererActive();
          }
          else
          {
            SetBuildingElementActive(crimeScene.gameObject);

            if (data.monument.canBuy)
            {
              crimeScene.Setup(CrimeScene.State.Ready);
            }
            else
            {
              crimeScene.Setup(CrimeScene.State.Normal);
            }
          }

          _button.interactable = true;
        }
        else
        {
          SetBuildingElementActive(crimeScene.gameObject);
          crimeScene.Setup(CrimeScene.State.Locked);
          _button.interactable = false;
        }
      }
      else
      {
        _button.interactable = false;
      }
    }
  }
}
