// Stand-in for DOTween (DG.Tweening): the Ease curves that src uses.
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Holds fewer curves than DOTween's Ease, which also puts Unset before Linear, so numbers cast
	/// from this enum do not match DOTween's.
	/// </summary>
	public enum Ease
	{
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InBack,
		OutBack,
		OutBounce,
		OutElastic
	}

	static class EaseCurves
	{
		// t in 0..1; s is the overshoot of Back and the amplitude of Elastic.
		internal static float Evaluate(Ease ease, float t, float s)
		{
			if (t <= 0f)
				return 0f;
			if (t >= 1f)
				return 1f;
			switch (ease)
			{
				case Ease.InSine:
					return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
				case Ease.OutSine:
					return Mathf.Sin(t * Mathf.PI * 0.5f);
				case Ease.InOutSine:
					return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
				case Ease.InQuad:
					return t * t;
				case Ease.OutQuad:
					return -t * (t - 2f);
				case Ease.InOutQuad:
					return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
				case Ease.InCubic:
					return t * t * t;
				case Ease.OutCubic:
					t -= 1f;
					return t * t * t + 1f;
				case Ease.InBack:
					return t * t * ((s + 1f) * t - s);
				case Ease.OutBack:
					t -= 1f;
					return t * t * ((s + 1f) * t + s) + 1f;
				case Ease.OutBounce:
					return Bounce(t);
				case Ease.OutElastic:
					return Elastic(t, s);
				default:
					return t;
			}
		}

		static float Bounce(float t)
		{
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f)
			{
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if (t < 2.5f / 2.75f)
			{
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}

		static float Elastic(float t, float amplitude)
		{
			const float period = 0.3f;
			float shift;
			if (amplitude < 1f)
			{
				amplitude = 1f;
				shift = period / 4f;
			}
			else
				shift = period / (2f * Mathf.PI) * (float)System.Math.Asin(1f / amplitude);
			return amplitude * Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - shift) * 2f * Mathf.PI / period) + 1f;
		}
	}
}
