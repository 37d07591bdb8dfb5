// Stand-in for the Unity engine (UnityEngine, Physics 2D): the simulation on the fixed step (bodies, contacts, trigger and
// collision messages), the overlap queries, and LayerMask with the game's layers.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only NameToLayer and GetMask exist here; Unity's LayerMask also holds a value, converts to
	/// and from int, and has LayerToName.
	/// </summary>
	public struct LayerMask
	{
		// Unity's built-in layers, then the game's (src/Layers.cs) in order from 8.
		static readonly string[] s_names = BuildNames();

		static string[] BuildNames()
		{
			var names = new string[32];
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			string[] game = { "Grid", "BubblesFalling", "Projectiles", "ScreenTop", "BackgroundFalling", "BackgroundCamera",
				"InvulnerableProjectiles", "GridIgnoreProjectiles", "Ropes", "Bouncers" };
			for (int i = 0; i < game.Length; i++)
				names[8 + i] = game[i];
			return names;
		}

		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(s_names, layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (var name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer >= 0)
					mask |= 1 << layer;
			}
			return mask;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		// Contacts within this distance keep touching, so a resting body does not flicker between enter and exit.
		const float Skin = 0.01f;
		// The longest move of a body between contact tests; faster bodies take several sub-steps per fixed step.
		const float MaxMove = 0.1f;
		const int MaxSubSteps = 16;
		/// <summary>
		/// This drag is the same for every body; Unity reads angularDrag from each Rigidbody2D,
		/// whose default is also 0.05.
		/// </summary>
		const float AngularDrag = 0.05f;

		internal static readonly List<Collider2D> s_colliders = new List<Collider2D>();
		internal static readonly List<Rigidbody2D> s_bodies = new List<Rigidbody2D>();
		static readonly Dictionary<(Collider2D, Collider2D), bool> s_contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		static Physics2D()
		{
			Player.s_onFixedStep += Step;
			Player.s_onReset += Reset;
		}

		static void Reset()
		{
			s_colliders.Clear();
			s_bodies.Clear();
			s_contacts.Clear();
			gravity = new Vector2(0f, -9.81f);
		}

		// An enabled collider on an active object whose body (if any) is simulated.
		static bool IsLive(Collider2D c, out Rigidbody2D body)
		{
			body = null;
			if (c.m_Destroyed || !c.enabled || !c.gameObject.activeInHierarchy)
				return false;
			body = c.attachedRigidbody;
			return body == null || body.simulated;
		}

		static IEnumerable<Collider2D> Query(int layerMask)
		{
			foreach (var c in s_colliders.ToArray())
				if (IsLive(c, out _) && (layerMask & (1 << c.gameObject.layer)) != 0)
					yield return c;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			var circle = Shape2D.Circle(point, radius);
			var found = new List<Collider2D>();
			foreach (var c in Query(layerMask))
				if (Shape2D.Collide(circle, c.GetShape(), out _) >= 0f)
					found.Add(c);
			return found.ToArray();
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
		{
			var min = new Vector2(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
			var max = new Vector2(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));
			var area = Shape2D.Box((min + max) * 0.5f, Vector2.right, (max - min) * 0.5f);
			var found = new List<Collider2D>();
			foreach (var c in Query(layerMask))
				if (Shape2D.Collide(area, c.GetShape(), out _) >= 0f)
					found.Add(c);
			return found.ToArray();
		}

		// The topmost collider under the point: by its renderer's sorting layer and order, then nearest the camera (lowest z).
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = ~0)
		{
			// Unity's OverlapPoint defaults to DefaultRaycastLayers, so it skips Ignore Raycast,
			// and it takes minDepth and maxDepth. It does not consult renderers to choose among
			// overlapping colliders. This stub defaults to every layer and picks by sorting layer,
			// then sorting order.
			Collider2D best = null;
			(int, int, float) bestKey = default;
			foreach (var c in Query(layerMask))
			{
				if (!c.GetShape().Contains(point))
					continue;
				var renderer = c.GetComponent<Renderer>() ?? c.GetComponentInChildren<Renderer>();
				var key = renderer == null ? (Renderer.SortingLayerIndex("Default"), 0, -c.transform.position.z)
					: (Renderer.SortingLayerIndex(renderer.sortingLayerName), renderer.sortingOrder, -renderer.transform.position.z);
				if (best == null || key.CompareTo(bestKey) >= 0)
				{
					best = c;
					bestKey = key;
				}
			}
			return best;
		}

		static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b)
		{
			return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
		}

		struct Live
		{
			internal Collider2D collider;
			internal Rigidbody2D body;
			internal Shape2D shape;
		}

		static void Step(float dt)
		{
			s_colliders.RemoveAll(c => c.m_Destroyed);
			s_bodies.RemoveAll(b => b.m_Destroyed);

			var moving = new List<Rigidbody2D>();
			float fastest = 0f;
			foreach (var body in s_bodies)
			{
				if (!body.IsSimulated)
					continue;
				if (!body.isKinematic)
				{
					float inverseMass = body.InverseMass;
					body.velocity += (gravity * body.gravityScale + body.m_Force * inverseMass) * dt;
					if (body.m_Torque != 0f)
						body.angularVelocity += body.m_Torque / body.Inertia() * Mathf.Rad2Deg * dt;
					body.angularVelocity *= 1f / (1f + dt * AngularDrag);
				}
				body.m_Force = Vector2.zero;
				body.m_Torque = 0f;
				moving.Add(body);
				fastest = Mathf.Max(fastest, body.velocity.magnitude * dt);
			}

			int subSteps = Mathf.Clamp(Mathf.CeilToInt(fastest / MaxMove), 1, MaxSubSteps);
			float h = dt / subSteps;
			var touched = new Dictionary<(Collider2D, Collider2D), (bool trigger, Vector2 relative)>();
			var live = new List<Live>();
			for (int step = 0; step < subSteps; step++)
			{
				foreach (var body in moving)
				{
					if (!body.IsSimulated)
						continue;
					var t = body.transform;
					if (body.velocity != Vector2.zero)
						t.position += (Vector3)(body.velocity * h);
					if (body.angularVelocity != 0f)
						t.rotation = Quaternion.Euler(0f, 0f, body.angularVelocity * h) * t.rotation;
				}
				live.Clear();
				foreach (var c in s_colliders)
					if (IsLive(c, out var body))
						live.Add(new Live { collider = c, body = body, shape = c.GetShape() });
				Contacts(live, touched);
			}
			Report(touched);
		}

		// Tests each pair that has a body; pushes dynamic bodies out of solid contacts and records what touches.
		static void Contacts(List<Live> live, Dictionary<(Collider2D, Collider2D), (bool trigger, Vector2 relative)> touched)
		{
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Live a = live[i], b = live[j];
					if ((a.body == null && b.body == null) || ReferenceEquals(a.body, b.body) || LayersIgnoreEachOther(a.collider, b.collider))
						continue;
					Vector2 ea = a.shape.Extents, eb = b.shape.Extents, d = b.shape.centre - a.shape.centre;
					if (Mathf.Abs(d.x) > ea.x + eb.x + Skin || Mathf.Abs(d.y) > ea.y + eb.y + Skin)
						continue;
					bool trigger = a.collider.isTrigger || b.collider.isTrigger;
					bool dynamicA = a.body != null && a.body.IsDynamic, dynamicB = b.body != null && b.body.IsDynamic;
					if (!trigger && !dynamicA && !dynamicB)
						continue;
					float depth = Shape2D.Collide(a.shape, b.shape, out Vector2 normal);
					var key = Key(a.collider, b.collider);
					bool wasTouching = s_contacts.TryGetValue(key, out bool wasTrigger) && wasTrigger == trigger;
					if (depth < 0f && (trigger || !wasTouching || depth < -Skin))
						continue;
					Vector2 va = a.body != null ? a.body.velocity : Vector2.zero, vb = b.body != null ? b.body.velocity : Vector2.zero;
					if (!touched.ContainsKey(key))
						touched[key] = (trigger, ReferenceEquals(key.Item1, a.collider) ? vb - va : va - vb);
					if (trigger || depth <= 0f)
						continue;
					Resolve(live, a, b, dynamicA, dynamicB, normal, depth);
				}
			}
		}

		// The project's layer collision matrix: shots in flight pass through each other.
		static readonly int s_projectiles = LayerMask.NameToLayer("Projectiles");

		static bool LayersIgnoreEachOther(Collider2D a, Collider2D b)
		{
			// The matrix is fixed in this code, with only Projectiles against Projectiles ignored;
			// Unity reads it from the project settings and can change it at runtime through
			// Physics2D.IgnoreLayerCollision.
			return a.gameObject.layer == s_projectiles && b.gameObject.layer == s_projectiles;
		}

		static void Resolve(List<Live> live, Live a, Live b, bool dynamicA, bool dynamicB, Vector2 normal, float depth)
		{
			float wa = dynamicA ? a.body.InverseMass : 0f, wb = dynamicB ? b.body.InverseMass : 0f;
			float total = wa + wb;
			Vector2 va = a.body != null ? a.body.velocity : Vector2.zero, vb = b.body != null ? b.body.velocity : Vector2.zero;
			// Only the approach speed along the normal is removed, so bodies neither slide with
			// friction nor bounce, unlike Unity, which applies both from physics materials.
			float approach = Vector2.Dot(va - vb, normal);
			if (dynamicA)
			{
				Push(live, a.body, -normal * (depth * wa / total));
				if (approach > 0f)
					a.body.velocity -= normal * (approach * wa / total);
			}
			if (dynamicB)
			{
				Push(live, b.body, normal * (depth * wb / total));
				if (approach > 0f)
					b.body.velocity += normal * (approach * wb / total);
			}
		}

		static void Push(List<Live> live, Rigidbody2D body, Vector2 delta)
		{
			body.transform.position += (Vector3)delta;
			for (int k = 0; k < live.Count; k++)
				if (ReferenceEquals(live[k].body, body))
				{
					var moved = live[k];
					moved.shape.centre += delta;
					live[k] = moved;
				}
		}

		// Enter for new contacts, Stay for lasting ones, Exit for those that ended (also when a collider was disabled or destroyed).
		static void Report(Dictionary<(Collider2D, Collider2D), (bool trigger, Vector2 relative)> touched)
		{
			var events = new List<(Collider2D a, Collider2D b, bool trigger, string phase, Vector2 relative)>();
			foreach (var pair in s_contacts)
				if (!touched.TryGetValue(pair.Key, out var now) || now.trigger != pair.Value)
					events.Add((pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit", Vector2.zero));
			foreach (var pair in touched)
			{
				bool lasting = s_contacts.TryGetValue(pair.Key, out bool wasTrigger) && wasTrigger == pair.Value.trigger;
				events.Add((pair.Key.Item1, pair.Key.Item2, pair.Value.trigger, lasting ? "Stay" : "Enter", pair.Value.relative));
			}
			s_contacts.Clear();
			foreach (var pair in touched)
				s_contacts[pair.Key] = pair.Value.trigger;
			foreach (var e in events)
			{
				if (e.trigger)
				{
					Deliver(e.a, "OnTrigger" + e.phase + "2D", e.b);
					Deliver(e.b, "OnTrigger" + e.phase + "2D", e.a);
				}
				else
				{
					Vector2 relative = e.phase == "Exit" ? Velocity(e.b) - Velocity(e.a) : e.relative;
					Deliver(e.a, "OnCollision" + e.phase + "2D", new Collision2D(e.b, relative));
					Deliver(e.b, "OnCollision" + e.phase + "2D", new Collision2D(e.a, -relative));
				}
			}
		}

		static Vector2 Velocity(Collider2D c)
		{
			var body = c.m_Destroyed ? null : c.attachedRigidbody;
			return body != null ? body.velocity : Vector2.zero;
		}

		// To the behaviours on the collider's object and on its rigidbody's object, enabled or not, as the engine does.
		static void Deliver(Collider2D self, string message, object argument)
		{
			if (self.m_Destroyed || !self.gameObject.activeInHierarchy)
				return;
			var body = self.attachedRigidbody;
			SendAll(self.gameObject, message, argument);
			if (body != null && body.gameObject != self.gameObject)
				SendAll(body.gameObject, message, argument);
		}

		static void SendAll(GameObject go, string message, object argument)
		{
			foreach (var c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
					Messages.Send(mb, message, argument);
		}
	}
}
