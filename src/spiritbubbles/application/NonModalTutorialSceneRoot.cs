/*
 * Base for tutorial overlay scenes shown above the game without a modal dialog. The show command
 * calls Open to fade the canvas in, then WaitForCompletion, which polls each frame until the
 * continue button or a subclass sets _isCompleted, then Close to fade out before the object is
 * destroyed. Both fades run on unscaled time. The root pushes itself as back-button handler and
 * pops itself on destroy.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Non modal scene root.
	/// </summary>
	public class NonModalTutorialSceneRoot : SceneRoot, IBackButtonHandler
    {
        public Canvas     canvas;
        public CanvasGroup canvasGroup;
        public Button     continueButton;

        protected bool    _isCompleted;

        public override void OnPostConstruct()
        {
			// The listener is added once here, so subclasses change click behaviour by overriding
			// HandleContinueButtonClicked.
			continueButton.onClick.AddListener(HandleContinueButtonClicked);
        }

        protected virtual void OnDestroy()
        {
            BackButtonHandler.PopBackButtonHandler(this);
        }

        protected virtual void HandleContinueButtonClicked()
        {
            _isCompleted = true;
        }

        public bool IsCompleted { get { return _isCompleted; } }

        public void SetZIndex(int zIndex)
        {
            canvas.sortingOrder = zIndex;
        }

        public virtual IEnumerator WaitForCompletion()
        {
            BackButtonHandler.PushBackButtonHandler(this);

            // Clearing the flag first means a click made before this call does not count.
            _isCompleted = false;
            while (!_isCompleted)
            {
                yield return null;
            }

            BackButtonHandler.PopBackButtonHandler(this);
        }

        public virtual IEnumerator Open()
        {
            BackButtonHandler.PushBackButtonHandler(this);

            // Starting at alpha 0 makes the 0.3 second fade run from fully invisible.
            canvasGroup.alpha = 0f;

            // Wait for open animation to finish
            yield return CreateOpenSequence().WaitForCompletion();
        }

        public virtual IEnumerator Close()
        {
            // Wait for close animation to finish
            yield return CreateCloseSequence().WaitForCompletion();
        }

        protected virtual Sequence CreateOpenSequence()
        {
            return DOTween.Sequence()
                .SetRecyclable()
                .SetAutoKill()
                .SetUpdate(true)
                .Insert(0f, canvasGroup.DOFade(1f, 0.3f));
        }

        protected virtual Sequence CreateCloseSequence()
        {
            return DOTween.Sequence()
                .SetRecyclable()
                .SetAutoKill()
                .SetUpdate(true)
                .Insert(0f, canvasGroup.DOFade(0, 0.3f));
        }

        public void OnBackButton()
        {
            // empty
        }

	}
}
