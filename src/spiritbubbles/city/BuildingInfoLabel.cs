/*
 * Floating text label: Show kills any running tween, places the label at the given point at 30% of
 * its Awake-time scale, and shows it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles.city {
	public class BuildingInfoLabel : MonoBehaviour {

		public TextMeshPro label;

		private Vector3 _initialScale;
		private Sequence _runningSequence;

		private static Vector3 MOVE_OFFSET = Vector3.up * 0.6f;
		
		private void Awake() {
			_initialScale = transform.localScale;
		}
		
		public void Show(string text, float duration, Vector3 from) {
			if (_runningSequence != null) {
				_runningSequence.Kill();
			}

			label.text = text;
			transform.position = from;
			transform.localScale = _initialScale * 0.3f;
			gameObject.SetActive(true);
			
			// Over duration it rises 0.6 units, regains full scale in the first quarter (0.5 s of
			// 2 s), and deactivates at the end.
			_runningSequence = DOTween.Sequence()
				.Insert(0, transform.DOMove(from + MOVE_OFFSET, duration))
				.Insert(0, transform.DOScale(_initialScale, duration / 4f))
				.AppendCallback(() => {
					gameObject.SetActive(false);
				});
		}
	}
}
