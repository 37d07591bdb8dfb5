// Stand-in for the Unity engine (UnityEngine, Physics 2D): Rigidbody2D and the Collision2D it reports.
using System;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public float mass = 1f;
		public bool simulated = true;

		[NonSerialized] internal Vector2 m_Force;
		[NonSerialized] internal float m_Torque;

		public Rigidbody2D()
		{
			Physics2D.s_bodies.Add(this);
		}

		internal bool IsSimulated
		{
			get { return simulated && !m_Destroyed && gameObject.activeInHierarchy; }
		}

		internal bool IsDynamic
		{
			get { return !isKinematic && IsSimulated; }
		}

		internal float InverseMass
		{
			get { return mass > 0f ? 1f / mass : 1f; }
		}

		// Forces act on dynamic bodies only: an impulse changes the velocity at once, a force over the next step.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (isKinematic)
				return;
			if (mode == ForceMode2D.Impulse)
				velocity += force * InverseMass;
			else
				m_Force += force;
		}

		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (isKinematic)
				return;
			if (mode == ForceMode2D.Impulse)
				angularVelocity += torque / Inertia() * Mathf.Rad2Deg;
			else
				m_Torque += torque;
		}

		// The moment of inertia of the body's first collider, around its centre.
		internal float Inertia()
		{
			float m = mass > 0f ? mass : 1f;
			var collider = gameObject.GetComponentInChildren<Collider2D>(true);
			if (collider == null)
				return m;
			Shape2D shape = collider.GetShape();
			float inertia = shape.circle ? 0.5f * m * shape.radius * shape.radius : m * (shape.half.x * shape.half.x + shape.half.y * shape.half.y) / 3f;
			return inertia > 1e-6f ? inertia : m;
		}
	}

	// What one side of a contact sees: collider, rigidbody and gameObject are the other side's.
	public class Collision2D
	{
		Collider2D m_Collider;
		Vector2 m_RelativeVelocity;

		internal Collision2D(Collider2D collider, Vector2 relativeVelocity)
		{
			m_Collider = collider;
			m_RelativeVelocity = relativeVelocity;
		}

		public Collider2D collider
		{
			get { return m_Collider; }
		}

		public Rigidbody2D rigidbody
		{
			get { return m_Collider.attachedRigidbody; }
		}

		public GameObject gameObject
		{
			get { return m_Collider.gameObject; }
		}

		public Vector2 relativeVelocity
		{
			get { return m_RelativeVelocity; }
		}
	}
}
