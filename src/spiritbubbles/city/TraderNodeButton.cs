/*
 * Trader button that shows an indicator until the trader is unlocked, then shows the building,
 * which switches to the used sprite and a grey tint once built.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
  public class TraderNodeButton : BaseBuildingNodeButton
  {
    /// <summary>
    /// Halves the sprite's red, green and blue while keeping full opacity.
    /// </summary>
    private static Color USED_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);

    protected override void ShowNecessaryVisuals(UpdateData data)
    {
      ResetBuildingElements();

      if (data.isVisible)
      {
        if (data.isUnlocked)
        {
          SetBuildingRendererActive();

          if (data.isBuilt)
          {
            buildingRenderer.sprite = _usedBuildingSprite;
            buildingRenderer.color = USED_COLOR;
          }

          _button.interactable = true;
        }
        else
        {
          SetBuildingElementActive(_buildingElements[BuildingElementType.HiddenBuildingIndicator]);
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
