/*
 * Flies a pooled golden hinge to a target in its parent's local space over 0.6 seconds, then
 * returns it to its pool.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class GoldenHingeEffectBehaviour : BaseOverlayEffectBehaviour
    {
        const float EFFECT_FLY_TIME = 0.6f;

        public IEnumerator PlayAnimation(Vector2 localTargetPosition)
        {
            // Easing X with OutSine and Y with InSine makes the path curve instead of running
            // straight, while the hinge spins about 1000 degrees around Z.
            yield return DOTween.Sequence()
                .Insert(0f, transform.DOLocalMoveX(localTargetPosition.x, EFFECT_FLY_TIME).SetEase(Ease.OutSine))
                .Insert(0f, transform.DOLocalMoveY(localTargetPosition.y, EFFECT_FLY_TIME).SetEase(Ease.InSine))
                .Insert(0f, transform.DOScale(Vector3.one, 0.3f))
                .Insert(0f, transform.DOLocalRotate(Vector3.forward * 1000f, EFFECT_FLY_TIME, RotateMode.FastBeyond360))
                .WaitForCompletion();

            CleanUp();
        }
    }
}
