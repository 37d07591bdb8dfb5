using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A balloon on strings tied to grid nodes. It rises as far as its strings let it, and a taut
	/// string pulls its node upwards (a node whose body the physics moves is lifted); once nothing
	/// holds it, it floats away upwards. It moves on the fixed step as a kinematic body.
	/// </summary>
	[RequireComponent(typeof(Rigidbody2D), typeof(LiftingBalloonColliderBehaviour))]
	public class LiftingBalloonBehaviour : DataBehaviour<LiftingBalloonData>
	{
		public float riseSpeed = 1.5f;
		public float liftForce = 15f;

		private readonly Dictionary<GridNodeData, float> _stringLengths = new Dictionary<GridNodeData, float>();
		private Rigidbody2D _body;

		private void Awake()
		{
			_body = GetComponent<Rigidbody2D>();
			_body.isKinematic = true;
			_body.gravityScale = 0f;
		}

		/// <summary>
		/// Each string is as long as the balloon is far from its node now.
		/// </summary>
		public void TieToConnectedGridNodes()
		{
			_stringLengths.Clear();
			foreach (GridNodeData gridNode in data.connectedGridNodes)
			{
				Transform node = NodeTransform(gridNode);
				if (node != null)
				{
					_stringLengths[gridNode] = Vector2.Distance(transform.position, node.position);
				}
			}
		}

		public void Pop()
		{
			_stringLengths.Clear();
			_body.velocity = Vector2.zero;
			DestroyGameObject();
		}

		private void FixedUpdate()
		{
			float dt = Time.deltaTime;
			if (dt <= 0f)
			{
				return;
			}
			Vector2 position = transform.position;
			Vector2 target = position + Vector2.up * (riseSpeed * dt);

			// The strings of the nodes the balloon still holds keep it within reach of each of them.
			var heldNodes = data != null ? data.connectedGridNodes : null;
			for (int pass = 0; pass < 3 && heldNodes != null; pass++)
			{
				foreach (GridNodeData gridNode in heldNodes)
				{
					float length;
					Transform node = NodeTransform(gridNode);
					if (node == null || !_stringLengths.TryGetValue(gridNode, out length))
					{
						continue;
					}
					Vector2 nodePosition = node.position;
					Vector2 offset = target - nodePosition;
					if (offset.magnitude > length)
					{
						target = nodePosition + offset.normalized * length;
						if (pass == 0)
						{
							Lift(node, offset.normalized);
						}
					}
				}
			}
			_body.velocity = (target - position) / dt;
		}

		private void Lift(Transform node, Vector2 direction)
		{
			var nodeBody = node.GetComponent<Rigidbody2D>();
			if (nodeBody != null)
			{
				nodeBody.AddForce(direction * liftForce);
			}
		}

		private static Transform NodeTransform(GridNodeData gridNode)
		{
			GridNodeBehaviour behaviour = gridNode.Behaviour;
			return behaviour != null ? behaviour.transform : null;
		}
	}
}
