/*
 * Exposes rope length and points to renderers; Points keeps the caller's array by reference, so
 * the owner's in-place writes show through.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class VerletRopeDescription : BaseRopeDescription
	{
		public override float Length { get; protected set; }
		public override Vector2[] Points { get; protected set; }

		public void Setup(Vector2[] positions, float length)
		{
			Length = length;
			Points = positions;
		}

		public void UpdatePositions(Vector2[] positions)
		{
			Points = positions;
		}
	}
}
