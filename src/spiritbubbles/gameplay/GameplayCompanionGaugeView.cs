/*
 * Shows the companion gauge: the icon for the current power-up type and the bar fill for its
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;

using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayCompanionGaugeView : MonoBehaviour
	{
		public Image powerUpIcon;
		public Image progressBarFill;
		public Sprite bombIconSprite;
		public Sprite firecrackerIconSprite;
		public Sprite jumpingBombIconSprite;

		public void SetPowerUpIcon(PowerUpType powerUpType)
		{
			Sprite sprite = null;
			switch (powerUpType)
			{
				case PowerUpType.Bomb:
					sprite = bombIconSprite;
					break;
				case PowerUpType.Firecracker:
					sprite = firecrackerIconSprite;
					break;
				case PowerUpType.JumpingBomb:
					sprite = jumpingBombIconSprite;
					break;
				default:
					// Throwing here leaves the previous icon in place for an unhandled type.
					throw new UnityException("Unknown powerup type provided for icon");					
			}

			powerUpIcon.sprite = sprite;
		}

		public void SetProgress(float progress)
		{
			// Unity clamps Image.fillAmount to 0..1, so 0.4 fills 40% and 1.5 shows a full bar.
			progressBarFill.fillAmount = progress;
		}
	}
}
