/*
 * Plays a pooled punch-scale flash on a bubble tinted to the given colour, and returns the object
 * to its pool when the tween completes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class BubbleFlashEffectBehaviour : BaseOverlayEffectBehaviour
    {
        public SpriteCollection explosionSprites;
        public SpriteRenderer spriteRenderer;
        public BubbleAppearanceBehaviour bubbleAppearance;

        public IEnumerator PlayAnimation(BubbleColor color)
        {
            bubbleAppearance.Setup(color);

            // Independent update makes the punch ignore Time.timeScale, and the "Gameplay" id lets
            // DOTween calls made by id reach it. The coroutine waits for completion, and
            // OnComplete then despawns the object.
            yield return bubbleAppearance.transform
                .DOPunchScale(new Vector3(1.2f, 1.2f, 1.2f), 0.5f, 10, 1.0f)
                .SetId("Gameplay")
                .SetUpdate(UpdateType.Normal, true)
                .OnComplete(HandleComplete)
                .WaitForCompletion();
        }

        void HandleComplete()
        {
            CleanUp();
        }
    }
}
