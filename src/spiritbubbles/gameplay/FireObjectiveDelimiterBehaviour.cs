using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The barrier above a fire objective room: solid while closed, so bubbles bounce off it and
	/// the level does not scroll past it; open, it lets everything through and is no longer shown.
	/// </summary>
	[RequireComponent(typeof(BoxCollider2D))]
	public class FireObjectiveDelimiterBehaviour : DataBehaviour<FireObjectiveDelimiterData>
	{
		public SpriteRenderer barrierRenderer;

		private void Awake()
		{
			gameObject.tag = Tags.DELIMITER;
		}

		public void ShowOpen(bool isOpen)
		{
			GetComponent<BoxCollider2D>().enabled = !isOpen;
			barrierRenderer.gameObject.SetActive(!isOpen);
		}
	}
}
