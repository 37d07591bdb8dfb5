/*
 * Flies a pooled objective collectible from where it spawned to a target in its parent's local
 * space, then returns it to its pool.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveCollectibleEffectBehaviour : BaseOverlayEffectBehaviour
    {
        const float EFFECT_FLY_TIME = 0.6f;
        const float EFFECT_SCALE_TIME = 0.2f;

        public IEnumerator PlayAnimation(Vector2 localTargetPosition)
        {
            // Timeline: the collectible grows to 1.5 over 0.2 s. Over the next 0.6 s it
            // straightens its rotation, moves along a curved path and shrinks back to 1 within 0.3
            // s. A random start delay of up to 0.3 s staggers collectibles spawned together, so
            // one run lasts 0.8 to 1.1 s.
            yield return DOTween.Sequence()
                .Insert(0f, transform.DOScale(Vector3.one * 1.5f, EFFECT_SCALE_TIME))
                .Insert(EFFECT_SCALE_TIME, transform.DOLocalRotate(Vector3.zero, EFFECT_FLY_TIME, RotateMode.Fast))
                .Insert(EFFECT_SCALE_TIME, transform.DOLocalMoveX(localTargetPosition.x, EFFECT_FLY_TIME).SetEase(Ease.OutSine))
                .Insert(EFFECT_SCALE_TIME, transform.DOLocalMoveY(localTargetPosition.y, EFFECT_FLY_TIME).SetEase(Ease.InSine))
                .Insert(EFFECT_SCALE_TIME, transform.DOScale(Vector3.one, 0.3f))
                .SetDelay(Random.value * 0.3f)
                .WaitForCompletion();

            CleanUp();
        }
    }
}
