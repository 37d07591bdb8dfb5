/*
 * Plays the bubble-bounce tutorial as one DOTween sequence built from absolute insert times. The
 * shot travels linearly to three targets in 0.3s legs starting at 1.0, 1.4 and 1.8s. A star and a
 * text pop in as it reaches each target. At 2.1s the shot dips and springs back, and at 3.0s the
 * shot, stars and texts fade out. The aiming line fades out at 1.7s and returns at 4.0s, so the
 * sequence lasts 4.3s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public class TutorialBubbleBounceSceneAnimator : TutorialSceneAnimator
	{
		public Image bubbleShot;
		public Image bubbleSnap;
		public Image aimingLine;
		public Image firstBounceStar;
		public Image firstBounceText;
		public Image secondBounceStar;
		public Image secondBounceText;
		public Image snapStar;
		public Image snapText;
		/// <summary>
		/// DOLocalMove uses each target's localPosition as given, so the targets line up with the
		/// shot only when they share its parent space.
		/// </summary>
		public Transform firstBubbleTarget;
		public Transform secondBubbleTarget;
		public Transform thirdBubbleTarget;

		public override Sequence CreateAnimationSequence()
		{
			// The snap dips the shot 20 units below the third target in 0.1s, then springs back
			// with an elastic ease over 0.5s. Each pop-in scales from 0 to the authored size, and
			// the 10.5 overshoot gives it a strong bounce past full size.
			return DOTween.Sequence()
				.Insert(1.0f, bubbleShot.transform.DOLocalMove(firstBubbleTarget.localPosition, 0.3f)
						.SetEase(Ease.Linear))
					.Insert(1.3f, firstBounceStar.transform.DOScale(0.0f, 0.3f)
						.From()
						.SetEase(Ease.OutBack, overshoot: 10.5f))
					.Insert(1.3f, firstBounceText.transform.DOScale(0.0f, 0.3f)
						.From()
						.SetEase(Ease.OutBack, overshoot: 10.5f))
				.Insert(1.4f, bubbleShot.transform.DOLocalMove(secondBubbleTarget.localPosition, 0.3f)
						.SetEase(Ease.Linear))
					.Insert(1.7f, secondBounceStar.transform.DOScale(0.0f, 0.3f)
						.From()
						.SetEase(Ease.OutBack, overshoot: 10.5f))
					.Insert(1.7f, secondBounceText.transform.DOScale(0.0f, 0.3f)
						.From()
						.SetEase(Ease.OutBack, overshoot: 10.5f))
					.Insert(1.7f, aimingLine.DOFade(0.0f, 0.3f))
				.Insert(1.8f, bubbleShot.transform.DOLocalMove(thirdBubbleTarget.localPosition, 0.3f)
						.SetEase(Ease.Linear))
					.Insert(2.1f, snapStar.transform.DOScale(0.0f, 0.3f)
						.From()
						.SetEase(Ease.OutBack, overshoot: 10.5f))
					.Insert(2.1f, snapText.transform.DOScale(0.0f, 0.3f)
						.From()
						.SetEase(Ease.OutBack, overshoot: 10.5f))
					.Insert(2.1f, bubbleShot.transform.DOLocalMove(thirdBubbleTarget.localPosition + Vector3.down * 20.0f, 0.1f))
					.Insert(2.2f, bubbleShot.transform.DOLocalMove(thirdBubbleTarget.localPosition, 0.5f)
						.SetEase(Ease.OutElastic))
				.Insert(3.0f, bubbleShot.DOFade(0.0f, 0.3f))
				.Insert(3.0f, firstBounceStar.DOFade(0.0f, 0.3f))
				.Insert(3.0f, firstBounceText.DOFade(0.0f, 0.3f))
				.Insert(3.0f, secondBounceStar.DOFade(0.0f, 0.3f))
				.Insert(3.0f, secondBounceText.DOFade(0.0f, 0.3f))
				.Insert(3.0f, snapStar.DOFade(0.0f, 0.3f))
				.Insert(3.0f, snapText.DOFade(0.0f, 0.3f))
				.Insert(4.0f, aimingLine.DOFade(1.0f, 0.3f));
		}
	}
}
