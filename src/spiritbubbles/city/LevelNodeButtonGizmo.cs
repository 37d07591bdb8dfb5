using UnityEngine;

namespace alsanor.spiritbubbles.city
{
	/// <summary>
	/// Scene marker naming a branch and level. Level buttons copy its local position.
	/// </summary>
	public class LevelNodeButtonGizmo : MonoBehaviour
	{
		public string branchName;
		public int level = 1;
	}
}
