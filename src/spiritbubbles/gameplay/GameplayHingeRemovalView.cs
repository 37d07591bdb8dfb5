/*
 * Shows or hides the hinge removal view by switching its GameObject's active state.
 */
using UnityEngine;
using UnityEngine.UI;

using alsanor.spiritbubbles.gameplay.config;
using TMPro;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayHingeRemovalView : MonoBehaviour
	{
		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
