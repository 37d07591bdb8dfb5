/*
 * Plays a pooled falling-hinge effect. The sprite grows from 0.6 to full size, drifts up to 3
 * units sideways, drops 20 units while spinning 600 degrees, and fades out over its last 0.3
 * seconds before returning to its pool.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class DroppingHingeEffectBehaviour : BaseOverlayEffectBehaviour
	{
		const float MAX_OFFSET_X = 3.0f;
		const float OFFSET_Y = -20.0f;

		public SpriteRenderer spriteRenderer;

		public IEnumerator ShowEffect()
		{
			var initialPosition = transform.position;

			var targetX = initialPosition.x + Random.Range(-MAX_OFFSET_X, MAX_OFFSET_X);
			var targetY = transform.position.y + OFFSET_Y;

			// Colour, rotation and scale are reset on each run because a pooled object keeps what
			// the last run left behind, such as the zero alpha from the fade.
			spriteRenderer.color = Color.white;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one * 0.6f;

			// InBack with overshoot 1.5 lifts the hinge slightly before it drops, and the fade
			// starts at 0.5 s so it ends with the 0.8 s motion.
			yield return DOTween.Sequence()
				.Insert(0.0f, transform.DOScale(1f, 0.3f))
				.Insert(0.0f, transform.DOMoveX(targetX, 0.8f))
				.Insert(0.0f, transform.DOMoveY(targetY, 0.8f).SetEase(Ease.InBack, 1.5f))
				.Insert(0.0f, transform.DOLocalRotate(new Vector3(0f, 0f, 600f), 0.8f, RotateMode.FastBeyond360))
				.Insert(0.5f, spriteRenderer.DOFade(0f, 0.3f))
				.SetUpdate(false)
				.SetAutoKill(true)
				.SetRecyclable(true)
				.WaitForCompletion();

			CleanUp();
		}
	}
}
