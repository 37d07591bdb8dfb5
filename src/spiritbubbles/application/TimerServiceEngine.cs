/*
 * Dispatches the current UTC time on perSecondUpdateSignal about once per second, starting when
 * Unity calls Start. An exception from a listener is caught and logged, so the loop keeps ticking.
 */
using System;
using System.Collections;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class TimerServiceEngine : BaseEngine, ITimerServiceEngine
	{
		public Signal<DateTime> perSecondUpdateSignal { get; private set; }

		public TimerServiceEngine()
		{
			perSecondUpdateSignal = new Signal<DateTime>();
		}

		private void Start()
		{
			StartCoroutine(PerSecondUpdate());
		}

		private IEnumerator PerSecondUpdate()
		{
			while (true)
			{
				try
				{
					perSecondUpdateSignal.Dispatch(DateTime.UtcNow);					
				}
				catch (Exception e)
				{
					SBDebug.LogError(e);
				}

                yield return StartCoroutine(CoroutineUtils.WaitForSecondsRealtime(1f));
			}
		}
	}
}
