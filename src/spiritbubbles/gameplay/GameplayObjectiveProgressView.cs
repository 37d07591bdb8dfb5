/*
 * Shows progress toward a level objective: the objective's icon from the config, a fill amount,
 * and a display chosen per type from a handler table built in Awake. Most types write a "progress
 * of goal" label. The balloon type clears the label and slides the icon along the fill instead.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayObjectiveProgressView : MonoBehaviour
	{
		delegate void ObjectiveProgressFunc(int progress, int goal);

		public ObjectiveDescriptionsConfig objectiveDescriptionsConfig;
		public TextMeshProUGUI progressLabel;
		public Image objectiveIcon;
		public Image fillMask;

		/// <summary>
		/// Filled in Awake. ShowProgress indexes it directly, so a type missing here, or a call
		/// made before Awake, throws KeyNotFoundException.
		/// </summary>
		private System.Collections.Generic.Dictionary<ObjectiveType, ObjectiveProgressFunc> progressHandlers =
			new System.Collections.Generic.Dictionary<ObjectiveType, ObjectiveProgressFunc>();

		private void Awake()
		{
			progressHandlers[ObjectiveType.GoldenHinges] = ShowProgressInLabel;
			progressHandlers[ObjectiveType.Balloon] = ShowProgressBalloon;
			progressHandlers[ObjectiveType.Collectibles] = ShowProgressInLabel;
			progressHandlers[ObjectiveType.Fire] = ShowProgressInLabel;
			progressHandlers[ObjectiveType.MineCart] = ShowProgressInLabel;
		}

		public void ShowProgress(ObjectiveType objectiveType, int progress, int goal)
		{
			objectiveIcon.sprite = objectiveDescriptionsConfig.GetConfig(objectiveType).progressBarIcon;
			
			ShowProgressFill(progress, goal);

			progressHandlers[objectiveType](progress, goal);
		}

		private void ShowProgressFill(int progress, int goal)
		{
			fillMask.fillAmount = NormalizedProgress(progress, goal);
		}

		private void ShowProgressInLabel(int progress, int goal)
		{
			progressLabel.text = L.Format(LocaKeys.GENERAL_x_of_y_label, progress, goal);
		}

		private void ShowProgressBalloon(int progress, int goal)
		{
			progressLabel.text = string.Empty;
			float xMin;
			float xMax;
			xMin = fillMask.rectTransform.rect.xMin;
			xMax = fillMask.rectTransform.rect.xMax;
			// The icon's x runs from 0 to the fill rect's width while its y is kept. Example: a
			// rect from -100 to 100 at 1 of 4 places the icon at 200 * 0.25 = 50.
			objectiveIcon.rectTransform.anchoredPosition = new Vector2((xMax-xMin) * NormalizedProgress(progress, goal), objectiveIcon.rectTransform.anchoredPosition.y);
		}
		private float NormalizedProgress(int progress, int goal)
		{
			// Capped at 1 so overshoot stays full: 3 of 12 gives 0.25, and 7 of 5 gives 1.
			return Mathf.Min((float) progress / goal, 1f);
		}
	}
}
