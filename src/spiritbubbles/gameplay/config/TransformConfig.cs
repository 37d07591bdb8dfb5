using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// Where a level element sits, in the space of the engine that holds it: position, rotation
	/// in degrees about z, and scale.
	/// </summary>
	[Serializable]
	public class TransformConfig
	{
		public Vec2 pos = new Vec2(0.0, 0.0);
		public float rotation;
		public Vec2 scale = new Vec2(1.0, 1.0);

		public void ApplyTo(Transform transform)
		{
			transform.localPosition = pos.ToVector3();
			transform.localRotation = Quaternion.Euler(0f, 0f, rotation);
			Vector3 localScale = scale.ToVector3();
			localScale.z = 1f;
			transform.localScale = localScale;
		}
	}
}
