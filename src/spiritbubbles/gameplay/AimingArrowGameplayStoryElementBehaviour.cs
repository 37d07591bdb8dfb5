/*
 * Shows an aiming arrow as a story element that fades in and then keeps hopping briefly along its
 * facing direction until it is deactivated. Activation starts an endlessly looping hop sequence
 * and only yields for the fade-in. Deactivation waits for the fade-out and only then kills the hop
 * sequence and disables the object.
 */
using System.Collections;
using DG.Tweening;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class AimingArrowGameplayStoryElementBehaviour : GameplayStoryElementBehaviour
    {
        const float JUMP_FX_LOOP_DELAY = 3f;
        const float JUMP_FX_SPEED = 0.1f;
        const int JUMP_FX_REPEAT_COUNT = 2;

        public SpriteShadowPair arrow;
        /// <summary>
        /// Held so that DeactivateRoutine can kill the looping hop sequence, which has no auto-kill
        /// of its own.
        /// </summary>
        Sequence _sequence;

        public override void ApplyTransformConfig(TransformConfig transformConfig)
        {
            transformConfig.ApplyTo(transform);
            arrow.AdjustShadow();
        }

        public override IEnumerator ActivateRoutine()
        {
            gameObject.SetActive(true);

            var jumpOrigin = transform.localPosition;
            // The hop offset is 0.3 along the arrow's own up direction, rotated by its local
            // rotation, so the arrow hops the way it points.
            var jumpTarget = jumpOrigin + (transform.localRotation * Vector3.up * 0.3f);
            _sequence =
                DG.Tweening.DOTween.Sequence()
                    .SetId("Gameplay")
                    .SetLoops(-1);

            // Each pass inserts an out move and a back move. With a 3 s delay and 0.1 s moves, the
            // hops run at 3.0–3.1 and 3.1–3.2, then 3.2–3.3 and 3.3–3.4. The result is a double
            // hop at the end of each 3.4 s loop.
            for (var i = 0; i < JUMP_FX_REPEAT_COUNT; i++)
            {
                _sequence.Insert(JUMP_FX_LOOP_DELAY + (i * JUMP_FX_SPEED * 2),
                        transform.DOLocalMove(jumpTarget, JUMP_FX_SPEED))
                    .Insert(JUMP_FX_LOOP_DELAY + JUMP_FX_SPEED + (i * JUMP_FX_SPEED * 2),
                        transform.DOLocalMove(jumpOrigin, JUMP_FX_SPEED));
            }

            // Alpha is set to zero first so the fade-in always starts from fully transparent,
            // whatever state a previous deactivation left.
            var clearColor = new Color(1f, 1f, 1f, 0f);
            arrow.sprite.color = clearColor;
            arrow.shadow.color = clearColor;

            yield return DG.Tweening.DOTween.Sequence()
                .SetId("Gameplay")
                .SetAutoKill()
                .SetRecyclable()
                .Insert(0f, arrow.sprite.DOFade(1f, 0.3f))
                .Insert(0f, arrow.shadow.DOFade(1f, 0.3f))
                .WaitForCompletion();
        }

        public override IEnumerator DeactivateRoutine()
        {
            yield return DG.Tweening.DOTween.Sequence()
                .SetId("Gameplay")
                .SetAutoKill()
                .SetRecyclable()
                .Insert(0f, arrow.sprite.DOFade(0f, 0.3f))
                .Insert(0f, arrow.shadow.DOFade(0f, 0.3f))
                .WaitForCompletion();
            // The hop loop is killed only after the fade-out, so the arrow keeps hopping while it
            // disappears.
            _sequence.Kill();
            gameObject.SetActive(false);
        }
    }
}
