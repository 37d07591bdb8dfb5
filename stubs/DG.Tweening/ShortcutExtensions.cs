// Stand-in for DOTween (DG.Tweening): the shortcut tweens on transforms, UI and sprites (DOMove, DOScale, DOFade, DOKill...).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener Float(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float>(target, getter, setter, endValue, duration, Ops.Lerp, Ops.Add);
		}

		static Tweener Vector(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3>(target, getter, setter, endValue, duration, Ops.Lerp, Ops.Add);
		}

		static Vector3 With(Vector3 v, int axis, float value)
		{
			v[axis] = value;
			return v;
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return Float(target, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue, duration);
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Float(target, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue, duration);
		}

		static Color WithAlpha(Color c, float a)
		{
			c.a = a;
			return c;
		}

		/// <summary>
		/// DOTween's DOMove and the other move shortcuts also take a snapping flag that rounds
		/// values to whole numbers; these have none, so values are never snapped.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return Float(target, () => target.position.x, x => target.position = With(target.position, 0, x), endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return Float(target, () => target.position.y, y => target.position = With(target.position, 1, y), endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return Float(target, () => target.localPosition.x, x => target.localPosition = With(target.localPosition, 0, x), endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return Float(target, () => target.localPosition.y, y => target.localPosition = With(target.localPosition, 1, y), endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return Float(target, () => target.localScale.x, x => target.localScale = With(target.localScale, 0, x), endValue, duration);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			return new TweenerCore<Vector2>(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, Ops.Lerp, Ops.Add);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
		}

		// Euler angles: Fast takes the shortest way, FastBeyond360 turns through every degree, LocalAxisAdd turns by the value.
		static Tweener Rotate(Transform target, Func<Quaternion> get, Action<Quaternion> set, Vector3 endValue, float duration, RotateMode mode)
		{
			if (mode == RotateMode.LocalAxisAdd)
			{
				Quaternion from = Quaternion.identity;
				return Float(target, () => { from = get(); return 0f; }, k => set(from * Quaternion.Euler(endValue * k)), 1f, duration);
			}
			var tween = new TweenerCore<Vector3>(target, () => get().eulerAngles, v => set(Quaternion.Euler(v)), endValue, duration, Ops.Lerp, Ops.Add);
			if (mode == RotateMode.Fast)
				tween.m_OnStartup = () =>
				{
					Vector3 s = tween.m_Start, e = tween.m_End;
					tween.m_End = s + new Vector3(Mathf.DeltaAngle(s.x, e.x), Mathf.DeltaAngle(s.y, e.y), Mathf.DeltaAngle(s.z, e.z));
				};
			return tween;
		}

		// Shakes about the z axis, fading out, and ends at the start rotation.
		public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f)
		{
			Quaternion from = Quaternion.identity;
			// randomness is never read and there is no fadeOut choice, so each shake is the same
			// fading sine, whereas DOTween's DOShakeRotation shakes in random directions on all
			// three axes.
			float waves = Mathf.Max(1f, Mathf.Round(vibrato * duration));
			return Float(target, () => { from = target.localRotation; return 0f; },
				k => target.localRotation = k >= 1f ? from : from * Quaternion.Euler(0f, 0f, strength * (1f - k) * Mathf.Sin(k * waves * 2f * Mathf.PI)),
				1f, duration).SetEase(Ease.Linear);
		}

		// Swings the scale towards scale + punch and back, dying out, and ends at the start scale.
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			Vector3 from = Vector3.one;
			// elasticity is never read, so the swing is a plain dying sine, whereas in DOTween it
			// sets how far the scale swings back past its start.
			float halfWaves = Mathf.Max(1f, Mathf.Round(vibrato * duration));
			return Float(target, () => { from = target.localScale; return 0f; },
				k => target.localScale = k >= 1f ? from : from + punch * ((1f - k) * Mathf.Sin(k * halfWaves * Mathf.PI)),
				1f, duration).SetEase(Ease.Linear);
		}

		// Kills the top-level tweens whose target is this component, completing them first if asked.
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.KillTarget(target, complete);
		}
	}
}
