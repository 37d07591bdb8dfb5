using System;
using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Calls timeoutAction unless StopTimeoutRoutine comes first; it counts real time, so it runs
	/// on while the game is paused.
	/// </summary>
	public class TimeoutBehaviour : MonoBehaviour
	{
		public Action timeoutAction;

		Coroutine _timeoutRoutine;

		public void StartTimeoutRoutine(float seconds)
		{
			StopTimeoutRoutine();
			_timeoutRoutine = StartCoroutine(TimeoutRoutine(seconds));
		}

		public void StopTimeoutRoutine()
		{
			if (_timeoutRoutine != null)
			{
				StopCoroutine(_timeoutRoutine);
				_timeoutRoutine = null;
			}
		}

		IEnumerator TimeoutRoutine(float seconds)
		{
			yield return CoroutineUtils.WaitForSecondsRealtime(seconds);
			_timeoutRoutine = null;
			if (timeoutAction != null)
			{
				timeoutAction();
			}
		}
	}

	public static class CoroutineUtils
	{
		public static IEnumerator WaitForSecondsRealtime(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end)
			{
				yield return null;
			}
		}
	}
}
