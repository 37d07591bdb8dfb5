/*
 * Each call instantiates a new label from the prefab as a child of this engine, sets its text and
 * position, and tweens it upward by RISE world units over DURATION seconds; when the tween
 * completes, the label's object is destroyed.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Shows earned points where they were earned: a label that rises and goes.
	/// </summary>
	public class ScoreEffectsEngine : BaseEngine, IScoreEffectsEngine
	{
		/// <summary>
		/// In world units: a label shown at y 2 ends at y 3.
		/// </summary>
		private const float RISE = 1f;
		private const float DURATION = 0.8f;

		public struct EarnedScoreVO
		{
			public Vector2 position;
			public int score;

			public EarnedScoreVO(Vector2 position, int score)
			{
				this.position = position;
				this.score = score;
			}
		}

		public TextMeshPro earnedScorePrefab;

		public void ShowEarnedScore(EarnedScoreVO earnedScoreVO)
		{
			var label = Instantiate(earnedScorePrefab, transform);
			label.name = "EarnedScore";
			label.text = earnedScoreVO.score.ToString();
			label.transform.position = earnedScoreVO.position;
			// Only Y is tweened, so the label rises straight up from where it was shown; the tween
			// carries the id "Gameplay".
			label.transform.DOMoveY(earnedScoreVO.position.y + RISE, DURATION)
				.SetId("Gameplay")
				.OnComplete(() => Destroy(label.gameObject));
		}
	}
}
