/*
 * Base for looping tutorial animations: a subclass builds a DOTween sequence, which FadeInAndPlay
 * sets to loop forever on unscaled time and starts once the canvas group has faded in.
 * StopAnimation kills that sequence.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public abstract class TutorialSceneAnimator : MonoBehaviour
	{
		public CanvasGroup canvasGroup;
		public Image frameGuide;

		private Sequence _animationSequence;

		public abstract Sequence CreateAnimationSequence();

		public void FadeInAndPlay()
		{
			frameGuide.gameObject.SetActive( false );

			// SetUpdate(true) keeps the animation running while the time scale is zero. The
			// sequence stays paused until the fade below completes.
			_animationSequence = CreateAnimationSequence().SetUpdate( true ).SetLoops( -1 ).Pause();
			canvasGroup.DOFade( 0, 0.3f ).From().SetUpdate( true ).OnComplete( () => { _animationSequence.Play(); } );
		}

		public void StopAnimation()
		{
			_animationSequence.Kill();
		}
	}
}
