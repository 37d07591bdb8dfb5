/*
 * Abstract Unity component that exposes a length and an array of 2D points, both settable only by
 * subclasses.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public abstract class BaseRopeDescription : MonoBehaviour
	{
		public abstract float Length { get; protected set; }
		
		public abstract Vector2[] Points { get; protected set; }
	}
}
