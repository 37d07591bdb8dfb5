/*
 * Shows a group of exclamation marks, each a sprite with its own shadow, that fade in together and
 * then keep hopping one after another in an endless loop until hidden. Activation builds the
 * looping jump sequence from the marks' current positions and then fades them in. Deactivation
 * fades them out and then stops that loop, so ActivateRoutine must have run first to create the
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class ExclamationMarksGameplayStoryElementBehaviour : GameplayStoryElementBehaviour
	{
		private const float JUMP_FX_LOOP_DELAY = 3f;
		private const float JUMP_FX_SPEED = 0.15f;

		public List<SpriteShadowPair> exclamationMarks;

		private Sequence _sequence;

		public override void ApplyTransformConfig(config.TransformConfig transformConfig)
		{
			transformConfig.ApplyTo(transform);

			for (int i = 0; i < exclamationMarks.Count; i++)
			{
				// Shadows are placed again after the transform changes, because AdjustShadow works
				// from world positions.
				exclamationMarks[i].AdjustShadow();
			}
		}

		public override IEnumerator ActivateRoutine()
		{
			gameObject.SetActive(true);

			Color clearColor = new Color(1f, 1f, 1f, 0f);
			// A loop count of -1 repeats forever. The loop's length is set by its last tween to
			// end: with three marks that is 3 + 0.2 + 0.15 + 0.3 = 3.65 seconds, of which the
			// first 3 are idle.
			_sequence = DOTween.Sequence().SetId("Gameplay").SetLoops(-1);

			for (int i = 0; i < exclamationMarks.Count; i++)
			{
				// Jumps are added before the colors change and read the rest positions now, so
				// each mark returns to where it sat at activation. The i * 0.1 second offset
				// staggers the hops in list order.
				AddJumpToSequence(exclamationMarks[i], i * 0.1f);

				exclamationMarks[i].sprite.color = clearColor;
				exclamationMarks[i].shadow.color = clearColor;
			}

			Sequence fadeSequence = DOTween.Sequence().SetId("Gameplay").SetAutoKill(true).SetRecyclable(true);
			for (int i = 0; i < exclamationMarks.Count; i++)
			{
				fadeSequence.Insert(0f, exclamationMarks[i].sprite.DOFade(1f, 0.3f)).Insert(0f, exclamationMarks[i].shadow.DOFade(1f, 0.3f));
			}

			yield return fadeSequence.WaitForCompletion();
		}

		public override IEnumerator DeactivateRoutine()
		{
			Sequence fadeSequence = DOTween.Sequence().SetId("Gameplay").SetAutoKill(true).SetRecyclable(true);
			for (int i = 0; i < exclamationMarks.Count; i++)
			{
				fadeSequence.Insert(0f, exclamationMarks[i].sprite.DOFade(0f, 0.3f)).Insert(0f, exclamationMarks[i].shadow.DOFade(0f, 0.3f));
			}

			yield return fadeSequence.WaitForCompletion();

			// The jump loop is killed only after the fade-out has finished, so the marks keep
			// bouncing while they fade; it is rewound first, so they rest where they started.
			_sequence.Rewind();
			_sequence.Kill();

			gameObject.SetActive(false);
		}

		private void AddJumpToSequence(SpriteShadowPair pair, float delay)
		{
			Vector3 startLocalPositionSprite = pair.sprite.transform.localPosition;
			// The peak is 0.3 units along the mark's own up axis, turned by its local rotation, so
			// a tilted mark hops along its tilt.
			Vector3 jumpLocalPositionSprite = startLocalPositionSprite + pair.sprite.transform.localRotation * Vector3.up * 0.3f;

			Vector3 startLocalPositionShadow = pair.shadow.transform.localPosition;
			Vector3 jumpLocalPositionShadow = startLocalPositionShadow + pair.shadow.transform.localRotation * Vector3.up * 0.3f;

			//_sequence needs to already exist for this to work
			_sequence.Insert(JUMP_FX_LOOP_DELAY + delay, pair.sprite.transform.DOLocalMove(jumpLocalPositionSprite, JUMP_FX_SPEED))
				.Insert(JUMP_FX_LOOP_DELAY + delay + JUMP_FX_SPEED, pair.sprite.transform.DOLocalMove(startLocalPositionSprite, 0.3f).SetEase(Ease.OutBounce))
				.Insert(JUMP_FX_LOOP_DELAY + delay, pair.shadow.transform.DOLocalMove(jumpLocalPositionShadow, JUMP_FX_SPEED))
				.Insert(JUMP_FX_LOOP_DELAY + delay + JUMP_FX_SPEED, pair.shadow.transform.DOLocalMove(startLocalPositionShadow, 0.3f).SetEase(Ease.OutBounce));
		}
	}
}
