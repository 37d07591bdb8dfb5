/*
 * Exposes the scene's companion character and power-up launch point to the rest of gameplay. Enum
 * requests are mapped onto the character's play methods, and the character starts in idle when
 * Unity calls Start.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

    public class CompanionEngine : BaseEngine, ICompanionEngine {

        public CompanionCharacter companionCharacter;
        public Transform powerUpLaunchLocation;

        public void HideCompanion() {
            companionCharacter.gameObject.SetActive(false);
        }

        /// <summary>
        /// An enum value without a case falls through the switch and does nothing. The character
        /// applies its own charging rules, so Idle, Cheer and Charge may still be ignored there.
        /// </summary>
        public void PlayCharacterAnimation(CompanionCharacterAnimation animation) {
            switch (animation) {
                case CompanionCharacterAnimation.Idle:
                    companionCharacter.PlayIdleAnimation();
                    break;
                case CompanionCharacterAnimation.Cheer:
                    companionCharacter.PlayCheerAnimation();
                    break;
                case CompanionCharacterAnimation.Winning:
                    companionCharacter.PlayWinAnimation();
                    break;
                case CompanionCharacterAnimation.Losing:
                    companionCharacter.PlayLoseAnimation();
                    break;
                case CompanionCharacterAnimation.Charge:
                    companionCharacter.PlayChargeAnimation();
                    break;
                case CompanionCharacterAnimation.Spawn:
                    companionCharacter.PlaySpawnAnimation();
                    break;
            }
        }

        /// <summary>
        /// Transform.position is in world space, and reading .transform on a Transform returns that
        /// same Transform.
        /// </summary>
        public Vector3 GetPowerUpLaunchPosition() {
            return powerUpLaunchLocation.transform.position;
        }

        #region Private methods

        private void Start() {
            companionCharacter.PlayIdleAnimation();
        }

        #endregion

    }
}
