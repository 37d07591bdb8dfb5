// Stand-in for the Unity engine (UnityEngine, rendering): Sprite, Material, Renderer, SpriteRenderer, Mesh, MeshFilter and
// MeshRenderer as plain holders; nothing draws.
using System;

namespace UnityEngine
{
	public class Sprite : Object
	{
		internal Rect m_Rect = new Rect(0f, 0f, 100f, 100f);
		internal float m_PixelsPerUnit = 100f;

		// A blank placeholder of 100 x 100 pixels at 100 pixels per unit (one unit square).
		internal Sprite()
		{
		}

		// Local bounds around the centre pivot.
		public Bounds bounds
		{
			get { return new Bounds(Vector3.zero, new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0f)); }
		}
	}

	public class Material : Object
	{
		internal Material()
		{
		}
	}

	public class Renderer : Component
	{
		// The sorting layers of the game (src/SortingLayers.cs), back to front.
		static readonly string[] s_sortingLayers = { "Background", "Default", "GameplayElements", "GameplayElementAttachments",
			"GameplayElementOverlays", "Foreground" };

		bool m_Enabled = true;

		public int sortingOrder;
		public string sortingLayerName = "Default";

		internal static int SortingLayerIndex(string name)
		{
			int index = Array.IndexOf(s_sortingLayers, name);
			return index >= 0 ? index : 1;
		}

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		// The world box around the sprite's corners.
		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
					return base.bounds;
				Bounds local = sprite.bounds;
				Vector3 min = local.min, max = local.max;
				var world = new Bounds(transform.TransformPoint(min), Vector3.zero);
				world.Encapsulate(transform.TransformPoint(new Vector3(min.x, max.y, 0f)));
				world.Encapsulate(transform.TransformPoint(new Vector3(max.x, min.y, 0f)));
				world.Encapsulate(transform.TransformPoint(max));
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh mesh
		{
			get { return m_Mesh != null ? m_Mesh : (m_Mesh = new Mesh()); }
			set { m_Mesh = value; }
		}
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		int[] m_Triangles = new int[0];
		Vector2[] m_Uv = new Vector2[0];
		Color32[] m_Colors32 = new Color32[0];
		bool m_Readable = true;

		public Mesh()
		{
			name = "";
		}

		bool CheckReadable()
		{
			if (!m_Readable)
				Debug.LogError("Not allowed to access the mesh data of '" + name + "': it is not readable (UploadMeshData(true) was called)");
			return m_Readable;
		}

		// Like the engine, the arrays are copied in and out; a per-vertex array must match the vertex count.
		T[] Copy<T>(T[] source)
		{
			return CheckReadable() ? (T[])source.Clone() : new T[0];
		}

		bool CheckPerVertex(Array values, string what)
		{
			if (!CheckReadable())
				return false;
			if (values.Length == m_Vertices.Length)
				return true;
			Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
			return false;
		}

		public Vector3[] vertices
		{
			get { return Copy(m_Vertices); }
			set
			{
				if (CheckReadable())
					m_Vertices = (Vector3[])(value ?? new Vector3[0]).Clone();
			}
		}

		public int[] triangles
		{
			get { return Copy(m_Triangles); }
			set
			{
				value = value ?? new int[0];
				if (!CheckReadable())
					return;
				if (value.Length % 3 != 0 || Array.Exists(value, i => i < 0 || i >= m_Vertices.Length))
				{
					Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
					return;
				}
				m_Triangles = (int[])value.Clone();
			}
		}

		public Vector2[] uv
		{
			get { return Copy(m_Uv); }
			set
			{
				value = value ?? new Vector2[0];
				if (value.Length == 0 || CheckPerVertex(value, "uv"))
					m_Uv = (Vector2[])value.Clone();
			}
		}

		public Color32[] colors32
		{
			get { return Copy(m_Colors32); }
			set
			{
				value = value ?? new Color32[0];
				if (value.Length == 0 || CheckPerVertex(value, "colors"))
					m_Colors32 = (Color32[])value.Clone();
			}
		}

		public void MarkDynamic()
		{
		}

		// Nothing reads a mesh's bounds; like the engine, the call needs the mesh data readable.
		public void RecalculateBounds()
		{
			CheckReadable();
		}

		public void UploadMeshData(bool markNoLongerReadable)
		{
			if (markNoLongerReadable)
				m_Readable = false;
		}
	}
}
