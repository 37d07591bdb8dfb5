/*
 * A Button that, while held, dispatches isDownSignal and then blocks itself for 0.1 seconds.
 * Holding it down repeats the signal about ten times a second rather than every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayBottomSkipButton : Button
	{
		public Signal isDownSignal = new Signal();
		private bool isBlocked = false;

		void Update()
		{
			if (IsPressed() && !isBlocked)
			{
				isDownSignal.Dispatch();
				StartCoroutine(BlockButtonAShortTime());
			}
		}

		private IEnumerator BlockButtonAShortTime()
		{
			isBlocked = true;
			yield return new WaitForSeconds(0.1f);
			isBlocked = false;
		}
	}
}
