/*
 * Plays a looping tutorial scene for the remove-hinge boost. A hand taps the magnet icon, which
 * turns active while a spinning crosshair appears; then the hand taps a hinge, the screw flies
 * off, the bubbles drop to their targets and the count falls from 3 to 2. CreateAnimationSequence
 * resets the images, then appends three sub-sequences one after another. Each Insert time is
 * relative to the start of its own sub-sequence. The crosshair spin runs in a coroutine outside
 * DOTween, started and stopped by callbacks inside the sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public class TutorialRemoveHingeBoostSceneAnimator : TutorialSceneAnimator
	{
		public Image magnetIconActive;
		public Image magnetIconNotActive;
		public Image hinge;
		public Image screwSide;
		public Image target;
		public Image hand;
		public Image tap;
		public TextMeshProUGUI amount;
		public List<BubbleTargetPair> bubbletTargetPairList;
		public Transform handContainer;
		public Transform handTargetIcon;
		public Transform handTargetHinge;
		public Transform crosshairContainer;
		public Transform screwSideTarget;
		
		private bool _isTargetVisible;
		/// <summary>
		/// Crosshair angle in degrees, kept between spins so a new spin resumes from the last
		/// angle.
		/// </summary>
		private float _currentRotation;
		
		public override DG.Tweening.Sequence CreateAnimationSequence()
		{
			// Start state for the first pass: active icon, target, hand and screw are transparent,
			// the target is at twice its size and turned, and the tap marker is at zero scale.
			var transparentColor = new Color(1, 1, 1, 0);

			magnetIconActive.color = transparentColor;
			target.color = transparentColor;
			target.transform.localScale = Vector3.one * 2;
			target.transform.localRotation = Quaternion.Euler(0, 0, -300);
			tap.transform.localScale = Vector3.zero;
			hand.color = transparentColor;
			screwSide.color = transparentColor;

			// The zero-length fades at time 0 put the magnet icon back to inactive at the start of
			// each pass.
			return DOTween.Sequence()
				.AppendCallback(SetInitialAmount)
				.Insert(0f, magnetIconNotActive.DOFade(1f, 0f))
				.Insert(0f, magnetIconActive.DOFade(0f, 0f))
				.Append(CreateMoveHandToIconSequence())
				.Append(CreateTapAndActivateIconSequence())
				.Append(CreateTapAndDropBubblesSequence());
		}

		private Tween CreateMoveHandToIconSequence()
		{
			// After one second the hand fades in and nudges up 10 units from its position at build
			// time, then moves to the icon; this part lasts 2 seconds.
			return  DOTween.Sequence()
				.Insert(1f, hand.DOFade(1f, 0.3f))
				.Insert(1f, handContainer.DOLocalMove(handContainer.localPosition + Vector3.up * 10, 0.3f))
				.Insert(1.5f, handContainer.DOLocalMove(handTargetIcon.localPosition, 0.5f));
		}

		private Tween CreateTapAndActivateIconSequence()
		{
			// The hand presses at 0.5 seconds and releases at 0.7. At 0.7 the tap marker pops, the
			// icon goes active instantly, the target shrinks, straightens and fades in over 0.3
			// seconds, and its spin starts; this part lasts 1.1 seconds.
			return DOTween.Sequence()
				.Insert(0.5f, hand.transform.DOScale(0.9f, 0.2f).SetEase(Ease.InSine))
				.Insert(0.7f, hand.transform.DOScale(1f, 0.2f).SetEase(Ease.OutSine))
				.Insert(0.7f, tap.transform.DOScale(1.5f, 0.2f).SetEase(Ease.OutSine))
				.Insert(0.9f, tap.transform.DOScale(0f, 0.2f).SetEase(Ease.OutSine))
				.Insert(0.7f, magnetIconActive.DOFade(1f, 0f))
				.Insert(0.7f, magnetIconNotActive.DOFade(0, 0f))
				.Insert(0.7f, target.DOFade(1f, 0.3f))
				.Insert(0.7f, target.transform.DORotate(Vector3.zero, 0.3f))
				.Insert(0.7f, target.transform.DOScale(Vector3.one, 0.3f))
				.InsertCallback(0.7f, StartTargetRotation);
		}

		private Tween CreateTapAndDropBubblesSequence()
		{
			Sequence animationSequence = DOTween.Sequence();
			// The hand reaches the hinge by 1.5 seconds and taps at 1.7. At that moment the icon
			// returns to inactive, the target vanishes, the hinge is swapped for the screw, and
			// the count text drops. The screw then flies to screwSideTarget spinning 1000 degrees
			// and has faded out by 2.2.
			animationSequence
				.Insert(1f, handContainer.DOLocalMove(handTargetHinge.localPosition, 0.5f))
				.Insert(1.5f, hand.transform.DOScale(0.9f, 0.2f).SetEase(Ease.OutQuad))
				.Insert(1.7f, hand.transform.DOScale(1f, 0.2f).SetEase(Ease.InOutQuad))
				.Insert(1.7f, tap.transform.DOScale(1.5f, 0.2f).SetEase(Ease.InOutQuad))
				.Insert(1.9f, tap.transform.DOScale(0f, 0.2f).SetEase(Ease.InOutQuad))
				.Insert(1.7f, magnetIconNotActive.DOFade(1f, 0f))
				.Insert(1.7f, magnetIconActive.DOFade(0f, 0f))
				.Insert(1.7f, target.DOFade(0f, 0.3f))
				.Insert(1.7f, target.transform.DORotate(Vector3.zero * 360, 0.3f))
				.Insert(1.7f, target.transform.DOScale(Vector3.zero, 0.3f))
				.Insert(1.7f, hinge.DOFade(0f, 0f))
				.Insert(1.7f, screwSide.DOFade(1f, 0f))
				.Insert(1.7f, screwSide.transform.DOLocalMoveX(screwSideTarget.localPosition.x, 0.5f))
				.Insert(1.7f, screwSide.transform.DOLocalMoveY(screwSideTarget.localPosition.y, 0.5f).SetEase(Ease.OutCubic))
				.Insert(1.7f, screwSide.transform.DOLocalRotate(new Vector3(0f, 0f, 1000f), 0.5f, RotateMode.LocalAxisAdd))
				.Insert(2.1f, screwSide.DOFade(0f, 0.1f))
				.InsertCallback(1.7f, SetDecreasedAmount);

			// Each bubble falls to its target with an eased y. At 3 seconds a zero-length move
			// returns it to the local position read here at build time, ready for the next loop.
			foreach(BubbleTargetPair bubbleTargetPair in bubbletTargetPairList)
			{
				animationSequence
					.Insert(1.7f, bubbleTargetPair.bubble.transform.DOLocalMoveX(bubbleTargetPair.target.localPosition.x, 0.5f))
					.Insert(1.7f, bubbleTargetPair.bubble.transform.DOLocalMoveY(bubbleTargetPair.target.localPosition.y, 0.5f).SetEase(Ease.OutCubic))
					.Insert(3f, bubbleTargetPair.bubble.transform.DOLocalMove(bubbleTargetPair.bubble.transform.localPosition, 0f));
			}

			// The hinge reappears at 3 seconds, the end of this part; the crosshair spin stops at
			// 2.
			animationSequence
				.Insert(3f, hinge.DOFade(1f, 0f))
				.InsertCallback(2f,  EndTargetRotation);

			return animationSequence;
		}

		private void SetInitialAmount()
		{
			amount.text = "3";
		}
		
		private void SetDecreasedAmount()
		{
			amount.text = "2";
		}

		private void StartTargetRotation()
		{
			_isTargetVisible = true;
			StartCoroutine(RotateTargetRoutine());
		}

		private void EndTargetRotation()
		{
			_isTargetVisible = false;
		}
		
		private IEnumerator RotateTargetRoutine()
		{
			// Turns 0.5 degrees per frame. The modulo keeps the angle within (-360, 0]: for
			// example, -359.5 - 0.5 = -360 wraps to 0.
			while (_isTargetVisible)
			{
				crosshairContainer.localRotation = Quaternion.Euler(0, 0, _currentRotation);
				_currentRotation = (_currentRotation - 0.5f) % 360;
				yield return null;
			}
		}

		/// <summary>
		/// Pairs a bubble image with the point it falls to in the drop step; Serializable lets
		/// Unity show and save the list in the Inspector.
		/// </summary>
		[Serializable]
		public class BubbleTargetPair
		{
			public Image bubble;
			public Transform target;
		}
	}
}
