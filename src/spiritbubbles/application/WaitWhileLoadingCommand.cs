/*
 * Polls a progress delegate each frame and shows its value on the loading screen until it reports
 * 1 or the timeout in real seconds passes, then clears the bar and status label.
 */
using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
	public class WaitWhileLoadingCommand : foundation.BaseAsyncCommand
	{
		public Coroutine ExecuteAsync(float timeout, string message, OperationProgressDelegate progressDelegate)
		{
			return StartCoroutine(Run(timeout, message, progressDelegate));
		}

		IEnumerator Run(float timeout, string message, OperationProgressDelegate progressDelegate)
		{
			float  startTime = Time.realtimeSinceStartup;
			float  progress  = progressDelegate();

			// Uses real time, so timeScale has no effect. Started at 10 s with timeout 5, it stops
			// at the first check at or past 15 s even below 1, and never loops if the first read
			// is already 1.
			while (progress < 1f && Time.realtimeSinceStartup < startTime + timeout)
			{
				LoadingRoot.DisplayProgress(message, progress);
				yield return null;
				progress = progressDelegate();
			}
			// Clears the same way however the loop ended; a timeout is not reported.
			LoadingRoot.DisplayProgress(string.Empty, 0f);
		}

		public delegate float OperationProgressDelegate();
	}
}
