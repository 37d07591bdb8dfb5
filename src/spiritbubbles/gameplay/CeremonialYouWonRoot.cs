/*
 * Sets the banner's localized text once at construction and starts both the banner and the
 * celebration hidden; callers then reveal each one on its own, and a single hide call clears both
 * together.
 */
using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The won level's ceremony: the objective complete banner, then the celebration over it.
	/// </summary>
	public class CeremonialYouWonRoot : SceneRoot
	{
		public TextMeshProUGUI objectiveCompleteLabel;
		public GameObject ceremonial;

		public override void OnPostConstruct()
		{
			objectiveCompleteLabel.text = L.Format(LocaKeys.GAMEPLAY_objective_complete);
			objectiveCompleteLabel.gameObject.SetActive(false);
			ceremonial.SetActive(false);
		}

		public void ShowObjectiveComplete()
		{
			objectiveCompleteLabel.gameObject.SetActive(true);
		}

		public void PlayCeremonial()
		{
			ceremonial.SetActive(true);
		}

		/// <summary>
		/// Also turns off the celebration, not just the banner that the name mentions.
		/// </summary>
		public void HideObjectiveComplete()
		{
			objectiveCompleteLabel.gameObject.SetActive(false);
			ceremonial.SetActive(false);
		}
	}
}
