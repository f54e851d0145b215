// Stand-in for the Unity engine: mesh, renderer, collider and animation components, and textures.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector3[] normals { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
		public Bounds bounds { get; private set; }

		/// <summary>
		/// Only vertices and triangles are emptied in this stub, so normals and uv keep their old
		/// arrays, unlike Unity, whose Clear drops all vertex data and triangle indices.
		/// </summary>
		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (vertices == null || vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
				max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) / 2, max - min);
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, whose Optimize rearranges the mesh data for
		/// faster rendering.
		/// </summary>
		public void Optimize()
		{
		}
	}

	public class MeshFilter : Component
	{
		private Mesh ownMesh;

		public Mesh mesh { get { return ownMesh ?? (ownMesh = new Mesh()); } set { ownMesh = value; } }
	}

	public class Renderer : Component
	{
		/// <summary>The local size of what is drawn, before the object's scale; a placeholder sets it.</summary>
		public Vector3 localSize = Vector3.one;

		public Material material { get; set; }

		/// <summary>
		/// In this stub the box is centred on the object's position, and its size is scaled but not
		/// rotated, so the mesh's own centre offset is ignored. Unity instead gives the world-space
		/// box around the rotated geometry.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				Vector3 size = f != null && f.mesh.vertices != null && f.mesh.vertices.Length > 0 ? f.mesh.bounds.size : localSize;
				return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }

		/// <summary>The distance along the ray to where it enters the box, in the box's own space.</summary>
		internal bool enter(Ray ray, out float distance)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size / 2, max = center + size / 2;
			float near = float.MinValue, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			distance = near;
			return near > 0 && near <= far;
		}

		/// <summary>Whether an upright box of the given radius and height around a point overlaps this box.</summary>
		internal bool touches(Vector3 point, float radius, float height)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = transform.TransformPoint(corner);
				min = new Vector3(System.Math.Min(min.x, w.x), System.Math.Min(min.y, w.y), System.Math.Min(min.z, w.z));
				max = new Vector3(System.Math.Max(max.x, w.x), System.Math.Max(max.y, w.y), System.Math.Max(max.z, w.z));
			}
			return point.x + radius > min.x && point.x - radius < max.x && point.z + radius > min.z && point.z - radius < max.z
				&& point.y + height / 2 > min.y && point.y - height / 2 < max.y;
		}
	}

	/// <summary>Plays named clips; a clip plays for its length on the engine's clock.</summary>
	public class Animation : Behaviour
	{
		public Dictionary<string, float> clipLengths = new Dictionary<string, float>();
		private string playing;
		private float playingUntil;

		/// <summary>The clip played last, playing or ended.</summary>
		public string lastPlayed { get { return playing; } }

		public bool Play(string animation)
		{
			if (!clipLengths.TryGetValue(animation, out float length)) return false;
			playing = animation;
			playingUntil = Time.time + length;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return playing == name && Time.time < playingUntil;
		}

		internal override Component copy()
		{
			Animation a = (Animation)base.copy();
			a.clipLengths = new Dictionary<string, float>(clipLengths);
			return a;
		}
	}

	public class Light : Behaviour
	{
	}
}
