// Stand-in for the Unity engine (UnityEngine, Physics 2D): Collider2D, CircleCollider2D and BoxCollider2D with their world shapes.
namespace UnityEngine
{
	// A collider's shape in world space: a circle, or a box that turns with its transform.
	internal struct Shape2D
	{
		internal bool circle;
		internal Vector2 centre;
		internal Vector2 axisX;
		internal Vector2 axisY;
		internal Vector2 half;
		internal float radius;

		internal static Shape2D Circle(Vector2 centre, float radius)
		{
			return new Shape2D { circle = true, centre = centre, radius = radius, axisX = Vector2.right, axisY = Vector2.up };
		}

		internal static Shape2D Box(Vector2 centre, Vector2 axisX, Vector2 half)
		{
			return new Shape2D { centre = centre, axisX = axisX, axisY = new Vector2(-axisX.y, axisX.x), half = half };
		}

		internal Vector2 Extents
		{
			get
			{
				if (circle)
					return new Vector2(radius, radius);
				return new Vector2(Mathf.Abs(axisX.x) * half.x + Mathf.Abs(axisY.x) * half.y, Mathf.Abs(axisX.y) * half.x + Mathf.Abs(axisY.y) * half.y);
			}
		}

		internal bool Contains(Vector2 point)
		{
			Vector2 d = point - centre;
			if (circle)
				return d.sqrMagnitude <= radius * radius;
			return Mathf.Abs(Vector2.Dot(d, axisX)) <= half.x && Mathf.Abs(Vector2.Dot(d, axisY)) <= half.y;
		}

		// Penetration depth of a and b (negative: their separation), and the contact normal pointing from a to b.
		internal static float Collide(Shape2D a, Shape2D b, out Vector2 normal)
		{
			if (a.circle && b.circle)
			{
				Vector2 d = b.centre - a.centre;
				float distance = d.magnitude;
				normal = distance > 1e-6f ? d / distance : Vector2.up;
				return a.radius + b.radius - distance;
			}
			if (!a.circle && b.circle)
				return BoxCircle(a, b, out normal);
			if (a.circle)
			{
				float depth = BoxCircle(b, a, out normal);
				normal = -normal;
				return depth;
			}
			return BoxBox(a, b, out normal);
		}

		static float BoxCircle(Shape2D box, Shape2D circle, out Vector2 normal)
		{
			Vector2 d = circle.centre - box.centre;
			float px = Vector2.Dot(d, box.axisX), py = Vector2.Dot(d, box.axisY);
			if (Mathf.Abs(px) <= box.half.x && Mathf.Abs(py) <= box.half.y)
			{
				float inX = box.half.x - Mathf.Abs(px), inY = box.half.y - Mathf.Abs(py);
				if (inX < inY)
				{
					normal = box.axisX * (px < 0f ? -1f : 1f);
					return inX + circle.radius;
				}
				normal = box.axisY * (py < 0f ? -1f : 1f);
				return inY + circle.radius;
			}
			float qx = Mathf.Clamp(px, -box.half.x, box.half.x), qy = Mathf.Clamp(py, -box.half.y, box.half.y);
			Vector2 local = new Vector2(px - qx, py - qy);
			float distance = local.magnitude;
			local /= distance;
			normal = box.axisX * local.x + box.axisY * local.y;
			return circle.radius - distance;
		}

		// Separating axes: the least overlap over the four box axes.
		static float BoxBox(Shape2D a, Shape2D b, out Vector2 normal)
		{
			Vector2 d = b.centre - a.centre;
			float best = float.PositiveInfinity;
			normal = Vector2.up;
			foreach (Vector2 axis in new[] { a.axisX, a.axisY, b.axisX, b.axisY })
			{
				float ra = a.half.x * Mathf.Abs(Vector2.Dot(a.axisX, axis)) + a.half.y * Mathf.Abs(Vector2.Dot(a.axisY, axis));
				float rb = b.half.x * Mathf.Abs(Vector2.Dot(b.axisX, axis)) + b.half.y * Mathf.Abs(Vector2.Dot(b.axisY, axis));
				float distance = Vector2.Dot(d, axis);
				float overlap = ra + rb - Mathf.Abs(distance);
				if (overlap < best)
				{
					best = overlap;
					normal = distance < 0f ? -axis : axis;
				}
			}
			return best;
		}
	}

	/// <summary>
	/// Unity's Collider2D also has an offset that shifts the shape; here every shape is centred on
	/// the transform's position.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Collider2D()
		{
			Physics2D.s_colliders.Add(this);
		}

		public Rigidbody2D attachedRigidbody
		{
			get { return gameObject.GetComponentInParent<Rigidbody2D>(); }
		}

		public Bounds bounds
		{
			get
			{
				Shape2D shape = GetShape();
				Vector2 extents = shape.Extents;
				return new Bounds(new Vector3(shape.centre.x, shape.centre.y, transform.position.z), new Vector3(extents.x * 2f, extents.y * 2f, 0f));
			}
		}

		// A bare Collider2D (as RequireComponent adds it) covers its sprite, else a unit square.
		internal virtual Shape2D GetShape()
		{
			var spriteRenderer = GetComponent<SpriteRenderer>();
			Vector2 size = spriteRenderer != null && spriteRenderer.sprite != null ? (Vector2)spriteRenderer.sprite.bounds.size : Vector2.one;
			return BoxShape(size);
		}

		internal Shape2D BoxShape(Vector2 size)
		{
			var t = transform;
			Vector3 scale = t.lossyScale;
			Vector3 right = t.rotation * Vector3.right;
			Vector2 axis = new Vector2(right.x, right.y);
			axis = axis.sqrMagnitude < 1e-8f ? Vector2.right : axis.normalized;
			return Shape2D.Box(t.position, axis, new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y)) * 0.5f);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Shape2D GetShape()
		{
			Vector3 scale = transform.lossyScale;
			return Shape2D.Circle(transform.position, radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)));
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Shape2D GetShape()
		{
			return BoxShape(size);
		}
	}
}
