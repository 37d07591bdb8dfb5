/*
 * Holds the combo and chain labels and hides both when the object wakes.
 */
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayScoreModifiersView : MonoBehaviour
	{
		public TextMeshProUGUI comboLabel;
		public TextMeshProUGUI chainLabel;

		private void Awake()
		{
			comboLabel.gameObject.SetActive(false);
			chainLabel.gameObject.SetActive(false);
		}

		public void UpdateCombo(float multiplier)
		{
		}

		public void UpdateChain(int chainIndex)
		{
		}
	}
}
