/*
 * Animates one tap target. StartAnimation spins, shrinks and fades it in while an inner container
 * turns forever. EndAnimation spins it out while fading and scaling it, then stops the endless
 * turn. Every tween here uses independent update, so they run regardless of Time.timeScale.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class TapTargetBehaviour : DataBehaviour<TapTargetData>
	{
		public SpriteRenderer spriteRenderer;
		public Transform rotationContainer;

		private Tween _rotationTween;

		public void StartAnimation()
		{
			spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
			transform.localScale = Vector3.one * 2f;
			transform.localRotation = Quaternion.identity;
			rotationContainer.localRotation = Quaternion.identity;

			DOTween.Sequence().Insert(0f, transform.DOLocalRotate(new Vector3(0f, 0f, 180f), 0.5f, RotateMode.Fast))
				.Insert(0f, transform.DOScale(1f, 0.5f))
				.Insert(0f, spriteRenderer.DOFade(1f, 0.3f)).SetRecyclable(true).SetAutoKill(true).SetUpdate(true);

			// FastBeyond360 makes a 360-degree target give a full turn instead of none; each turn
			// takes 10 seconds.
			_rotationTween = rotationContainer.DOLocalRotate(new Vector3(0f, 0f, 360f), 10f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).SetRecyclable(true).SetUpdate(true);
		}

		public Coroutine EndAnimation(bool isSelectedTarget)
		{
			return StartCoroutine(EndAnimationRoutine(isSelectedTarget));
		}

		private IEnumerator EndAnimationRoutine(bool isSelectedTarget)
		{
			yield return DOTween.Sequence().Insert(0f, transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.Fast))
				.Insert(0f, transform.DOScale(isSelectedTarget ? 0f : 2f, 0.5f))
				.Insert(0f, spriteRenderer.DOFade(0f, 0.3f)).SetRecyclable(true).SetAutoKill(true).SetUpdate(true).WaitForCompletion();

			_rotationTween?.Kill(true);
		}
	}
}
