/*
 * Updates the top gameplay bar. It forwards objective progress to its progress view and gathered
 * resources to the resource panel, and writes the score with spaces between digit groups.
 */
using System.Globalization;
using DG.Tweening;
using TMPro;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayTopView : MonoBehaviour
	{
		public ResourceListPanel gatheredResources;
		public ResourceDescriptionConfig resourceDescriptionConfig;
		public GameplayObjectiveProgressView objectiveProgressView;

		public TextMeshProUGUI scoreLabel;

		private NumberFormatInfo _formatWithSpaces;

		private void Awake()
		{
			// Mono malfunction... :( (MAC)
			// More Info: https://answers.unity.com/questions/1154695/format-number-with-custom-separation-1-123-456-78.html
			_formatWithSpaces = (NumberFormatInfo) CultureInfo.InvariantCulture.NumberFormat.Clone();
			// The clone is required because the invariant culture's NumberFormatInfo is read-only;
			// setting its separator directly would throw.
			_formatWithSpaces.NumberGroupSeparator = @" ";
		}

		public void UpdateObjectiveProgress(ObjectiveType objectiveType, int progress, int goal)
		{
			objectiveProgressView.ShowProgress(objectiveType, progress, goal);
		}

		public void UpdateScore(int score)
		{
			// "n0" means no decimals, with group separators, so 1234567 shows as "1 234 567".
			scoreLabel.text = score.ToString("n0", _formatWithSpaces);
		}

		public void UpdateGatheredResources(ResourceCollection resources)
		{
			gatheredResources.UpdateWithResources(resources, resourceDescriptionConfig);
		}
	}
}
