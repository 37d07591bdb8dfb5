// Stand-in for the Unity engine (UnityEngine, rendering): ParticleSystem and Animator that run on the scaled clock, and Gizmos.
using System;

namespace UnityEngine
{
	// Plays for one second of scaled time (not looping), then is no longer alive; nothing is drawn.
	public class ParticleSystem : Component
	{
		internal const float Duration = 1f;

		[NonSerialized] bool m_Playing;
		[NonSerialized] float m_StartTime;
		Color m_StartColor = Color.white;

		[Obsolete("startColor property is deprecated. Use main.startColor instead.")]
		public Color startColor
		{
			get { return m_StartColor; }
			set { m_StartColor = value; }
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (var system in Systems(withChildren))
				if (system.gameObject.activeInHierarchy)
				{
					system.m_Playing = true;
					system.m_StartTime = Time.time;
				}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (var system in Systems(withChildren))
				system.m_Playing = false;
		}

		public bool IsAlive(bool withChildren = true)
		{
			foreach (var system in Systems(withChildren))
				if (system.isPlaying)
					return true;
			return false;
		}

		public bool isPlaying
		{
			get { return m_Playing && !m_Destroyed && gameObject.activeInHierarchy && Time.time < m_StartTime + Duration; }
		}

		public int particleCount
		{
			get { return isPlaying ? 1 : 0; }
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}

	// Each trigger starts a state one second long; normalizedTime counts from the last trigger on the scaled clock.
	public class Animator : Behaviour
	{
		internal const float StateLength = 1f;

		[NonSerialized] float m_StateStart;

		public void SetTrigger(string name)
		{
			m_StateStart = Time.time;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo((Time.time - m_StateStart) / StateLength);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly float m_NormalizedTime;

		internal AnimatorStateInfo(float normalizedTime)
		{
			m_NormalizedTime = normalizedTime;
		}

		public float normalizedTime
		{
			get { return m_NormalizedTime; }
		}
	}

	public static class Gizmos
	{
		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
