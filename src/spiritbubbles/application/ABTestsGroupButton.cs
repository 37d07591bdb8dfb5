/*
 * Holds the title and description labels that ABTestsToggle fills for each cloned group button.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ABTestsGroupButton : MonoBehaviour
	{
		public Text titleLabel;
		
		public Text descriptionLabel;
	}
}
