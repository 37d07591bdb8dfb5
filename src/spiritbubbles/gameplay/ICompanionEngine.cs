/*
 * Hides the companion, plays its animations and gives the power-up launch position as a Vector3.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ICompanionEngine : IBaseEngine
    {
        void HideCompanion();
        void PlayCharacterAnimation(CompanionCharacterAnimation animation);

        Vector3 GetPowerUpLaunchPosition();
    }
}
