/*
 * Drives the out-of-shots overlay with two paused, reusable DOTween sequences built in
 * OnPostConstruct. StartOutOfShotsUISequence restarts the show sequence: the out-of-shots message
 * fades in at 0 s, gives way to the wait message at 1 s, and the skip button appears at 2 s.
 * HideOutOfShotsUI pauses the show sequence and fades all three parts out, and Reset rewinds the
 * show sequence for its next use. Both sequences run on unscaled time, so the overlay animates
 * even when time scale is zero.
 */
using System.Collections;
using DG.Tweening;
using Alsanor.Coroutines;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayOutOfShotsRoot : SceneRoot
	{
		/// <summary>
		/// Dispatched on each skip click; WaitForMovingStuffCommand listens to it to end its wait.
		/// </summary>
		public readonly Signal skipButtonClickedSignal = new Signal();

		public CanvasGroup outOfShotsMessage;
		public CanvasGroup waitMessage;
		public CanvasGroup skipButtonCanvas;
		public Button skipButton;

        /// <summary>
        /// Set true by StartOutOfShotsUISequence and false only by Reset; hiding the UI leaves it
        /// set.
        /// </summary>
        public bool IsUISequenceStarted { get; private set; }

		private Sequence _showSequence;
		private Sequence _hideSequence;

		public override void OnPostConstruct()
		{
			outOfShotsMessage.gameObject.SetActive(false);
			waitMessage.gameObject.SetActive(false);
			// All three parts start hidden, and the sequence callbacks activate them.
			skipButtonCanvas.gameObject.SetActive(false);

			skipButton.onClick.AddListener(HandleSkipButtonClick);

			_showSequence = DOTween.Sequence()
				.InsertCallback(0, ShowOutOfShotsMessage)
				.InsertCallback(1f, HideOutOfShotsMessage)
				.InsertCallback(1f, ShowWaitingMessage)
				.InsertCallback(2f, ShowSkipButton)
				.Pause()
				.SetAutoKill(false)
				.SetUpdate(true);

			_hideSequence = DOTween.Sequence()
				.InsertCallback(0, HideOutOfShotsMessage)
				.InsertCallback(0, HideWaitingMessage)
				.InsertCallback(0, HideSkipButton)
				.Pause()
				.SetAutoKill(false)
				.SetUpdate(true);
		}

		/// <summary>
		/// Pauses and rewinds only the show sequence so it can start over; the hide sequence is
		/// untouched.
		/// </summary>
		public void Reset()
		{
            IsUISequenceStarted = false;
			_showSequence.Pause().Rewind();
		}

		public void StartOutOfShotsUISequence()
		{
            IsUISequenceStarted = true;
			_showSequence.Restart();
		}

		public Coroutine HideOutOfShotsUI()
		{
			return StartCoroutine(HideOutOfShotsUIRoutine());
		}

		private IEnumerator HideOutOfShotsUIRoutine()
		{
			_showSequence.Pause();
			_hideSequence.Restart();
			// Waits in real time for the 0.3 s fades, so a caller yielding on the coroutine
			// resumes once they are done.
			yield return new WaitForSecondsRealtime(0.3f);
		}

		private void HandleSkipButtonClick()
		{
			skipButtonClickedSignal.Dispatch();
		}

		// The two sequences are not auto-killed, so they go with the scene.
		private void OnDestroy()
		{
			_showSequence.Kill();
			_hideSequence.Kill();
		}

		private void ShowOutOfShotsMessage()
		{
			// DOKill(true) completes a running fade first, so a pending hide's OnComplete
			// deactivation runs before this reactivates the object.
			outOfShotsMessage.DOKill(true);
			outOfShotsMessage.gameObject.SetActive(true);
			outOfShotsMessage.alpha = 0;
			outOfShotsMessage.DOFade(1, 0.3f);
		}

		private void HideOutOfShotsMessage()
		{
			outOfShotsMessage.DOKill(true);
			// The object is deactivated only once the fade to 0 completes.
			outOfShotsMessage.DOFade(0, 0.3f).OnComplete(() => {
				outOfShotsMessage.gameObject.SetActive(false);
			});
		}

		private void ShowWaitingMessage()
		{
			waitMessage.DOKill(true);
			waitMessage.gameObject.SetActive(true);
			waitMessage.alpha = 0;
			waitMessage.DOFade(1, 0.3f);
		}

		private void HideWaitingMessage()
		{
			waitMessage.DOKill(true);
			waitMessage.DOFade(0, 0.3f).OnComplete(() => {
				waitMessage.gameObject.SetActive(false);
			});
		}

		private void ShowSkipButton()
		{
			// Completes a fade still running on skipButtonCanvas before this one starts.
			skipButtonCanvas.DOKill(true);
			skipButtonCanvas.gameObject.SetActive(true);
			skipButtonCanvas.alpha = 0;
			skipButtonCanvas.DOFade(1, 0.3f);
		}

		private void HideSkipButton()
		{
			skipButtonCanvas.DOKill(true);
			skipButtonCanvas.DOFade(0, 0.3f).OnComplete(() => {
				skipButtonCanvas.gameObject.SetActive(false);
			});
		}
	}
}
