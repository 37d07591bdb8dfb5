/*
 * Reference-counted loading screen. Show raises a display count and loads the "Loading" scene
 * additively when no instance exists and no load is pending. Awake then clears the pending mark,
 * keeps the screen across scene loads, starts the label animation and arms a timeout that only
 * logs an error. Update destroys the screen once Hide or ForceHide brings the count to zero, and
 * DisplayProgress forwards a message and fill to the live instance, if there is one.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles
{
	public class LoadingRoot : SceneRoot
	{
		/// <summary>
		/// Shows minus Hides. Hide only warns before going below zero, so after two Shows and three
		/// Hides it is -1, and the next Show brings it to 0 and loads nothing.
		/// </summary>
		static int _displayCount;
		/// <summary>
		/// Is 1 between Show starting the scene load and Awake running, which stops a second load
		/// while the scene is still arriving.
		/// </summary>
		static int _loadingCounter;

		public TextMeshProUGUI loadingLabel;
		public TextMeshProUGUI statusLabel;
		public GameObject       progressBar;
		public Image            progressFill;

		string _message;

		TimeoutBehaviour _timeoutBehaviour;
		Sequence _loadingLabelSequence;

		void Awake()
		{
			AnimateLoadingLabel();
			// From here on IsBeingDisplayedOrLoaded finds the screen through GetInstance instead
			// of this counter.
			_loadingCounter--;
			// Kept through later scene loads, so only Dismiss removes it.
			DontDestroyOnLoad(gameObject);
			progressBar.SetActive(false);
			statusLabel.gameObject.SetActive(false);
			_timeoutBehaviour               = gameObject.AddComponent<TimeoutBehaviour>();
			_timeoutBehaviour.timeoutAction = ErrorTimeoutIfLoadingTakesTooLong;
			// When the timeout fires, only an error with the last status message is logged; the
			// screen stays up.
			_timeoutBehaviour.StartTimeoutRoutine(30);
		}

		void AnimateLoadingLabel()
		{
			string loadingText = L.Format(LocaKeys.LOADING_loading, new object[0]);
			// Loops forever on unscaled time, cycling one to three dots every 0.2 s; the empty
			// callback at 0.6 s stretches the loop so "..." stays up as long as the others. Dismiss
			// kills it.
			_loadingLabelSequence = DOTween.Sequence()
				.SetRecyclable(true)
				.SetAutoKill(true)
				.SetLoops(-1)
				.SetUpdate(true)
				.InsertCallback(0.0f, () => { loadingLabel.text = loadingText + ".";})
				.InsertCallback(0.2f, () => { loadingLabel.text = loadingText + "..";})
				.InsertCallback(0.4f, () => { loadingLabel.text = loadingText + "...";})
				.InsertCallback(0.6f, () => {}).Play();
		}

		void Dismiss()
		{
			// The timer and label loop are stopped first so neither keeps running for a destroyed
			// screen.
			_timeoutBehaviour.StopTimeoutRoutine();
			_loadingLabelSequence.Kill();
			SBDebug.AddBreadcrumb("Dismiss Loading screen");
			Destroy(gameObject);
		}

		void Update()
		{
			// Only exactly zero dismisses; a negative count leaves the screen up.
			if (_displayCount == 0)
			{
				Dismiss();
			}
		}

		public static void Hide()
		{
			if (_displayCount == 0)
			{
				SBDebug.LogWarning("Loading Root display count already 0", null);
			}

			_displayCount--;
		}

		public static void ForceHide()
		{
			_displayCount = 0;
		}

		public static void Show()
		{
			_displayCount++;

			// After surplus Hides the count can still be zero or less here, and then nothing is
			// loaded.
			if (_displayCount > 0)
			{
				if (GetInstance<LoadingRoot>() == null && _loadingCounter == 0)
				{
					_loadingCounter++;
					SBDebug.AddBreadcrumb("Show Loading screen");
					UnityEngine.SceneManagement.SceneManager.LoadScene("Loading", UnityEngine.SceneManagement.LoadSceneMode.Additive);
				}
			}
		}

		public static bool IsBeingDisplayedOrLoaded()
		{
			return GetInstance<LoadingRoot>() != null || _loadingCounter > 0;
		}

		public static void DisplayProgress(string message, float progress)
		{
			LoadingRoot instance = GetInstance<LoadingRoot>();

			if (instance != null)
			{
				instance.DisplayProgressInternal(message, progress);
			}
		}

		void DisplayProgressInternal(string message, float progress)
		{
			// Progress 0 hides the bar and an empty message hides the status label;
			// WaitWhileLoadingCommand passes exactly that to clear both.
			progressBar.SetActive(progress > 0f);
			statusLabel.gameObject.SetActive(!string.IsNullOrEmpty(message));
			progressFill.fillAmount = progress;
			statusLabel.text        = message;
			_message                = message;
		}

		void ErrorTimeoutIfLoadingTakesTooLong()
		{
			SBDebug.LogError("Loading Screen timeout", _message);
		}
	}
}
