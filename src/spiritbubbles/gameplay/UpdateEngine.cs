/*
 * Per-frame driver for gameplay: while running, it dispatches scaled and unscaled delta time each
 * Update and scaled delta time each LateUpdate, and it always forwards application pause events.
 * The running and slow-motion flags together set Unity's global time scale: 1 normally, 0.1 in
 * slow motion, 0 when stopped. The fixed delta time captured in Awake is restored when stopping
 * and on destroy.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class UpdateEngine : BaseEngine, IUpdateEngine
	{
		private bool _isRunning;
		private bool _isSlowMo;
		private float _defaultFixedDeltaTime = 0f;

		/// <summary>
		/// Signals are created in the constructor, so they exist before Awake and before any
		/// listener subscribes.
		/// </summary>
		public UpdateEngine ()
		{
			UpdateSignal = new Signal<float>();
			UnscaledUpdateSignal = new Signal<float>();
			LateUpdateSignal = new Signal<float>();
			ApplicationPauseSignal = new Signal<bool>();
		}

		private void Awake()
		{
			_defaultFixedDeltaTime = Time.fixedDeltaTime;
		}

		public Signal<float> UpdateSignal { get; private set; }
		public Signal<float> UnscaledUpdateSignal { get; private set; }
		public Signal<float> LateUpdateSignal { get; private set; }
		public Signal<bool> ApplicationPauseSignal { get; private set; }

		public void SetRunningState(bool runningState)
		{
			_isRunning = runningState;
			UpdateTimeScale();
		}

		public void SetSlowMoState(bool slowMoState)
		{
			_isSlowMo = slowMoState;
			UpdateTimeScale();
		}

		/// <summary>
		/// For example, running in slow motion gives timeScale 0.1, so a 16 ms frame reports a
		/// deltaTime of about 1.6 ms. Setting slow motion while stopped has no effect until running
		/// resumes.
		/// </summary>
		private void UpdateTimeScale()
		{
			if (_isRunning)
			{
				if (_isSlowMo)
				{
					Time.timeScale = 0.1f;
				}
				else
				{
					Time.timeScale = 1f;
				}
			}
			else
			{
				Time.fixedDeltaTime = _defaultFixedDeltaTime;
				Time.timeScale = 0f;
			}
		}

		private void LateUpdate()
		{
			if (_isRunning)
			{
				LateUpdateSignal.Dispatch(Time.deltaTime);
			}
		}

		private void Update()
		{
			if (_isRunning)
			{
				UpdateSignal.Dispatch(Time.deltaTime);
				// Unscaled delta keeps real time even in slow motion.
				UnscaledUpdateSignal.Dispatch(Time.unscaledDeltaTime);
			}
		}

		private void OnDestroy()
		{
			// reset because the static UnityEngine.Time remains changed even between different unity scenes
			Time.timeScale = 1f;
			Time.fixedDeltaTime = _defaultFixedDeltaTime;
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			ApplicationPauseSignal.Dispatch(pauseStatus);
		}
	}
}
