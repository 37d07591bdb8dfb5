using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.world
{
	/// <summary>
	/// One city entry of the world list: the button and the label with the city's name.
	/// </summary>
	[RequireComponent(typeof(Button))]
	public class WorldCityButton : MonoBehaviour
	{
		public TextMeshProUGUI nameLabel;

		public Button button
		{
			get { return GetComponent<Button>(); }
		}
	}
}
