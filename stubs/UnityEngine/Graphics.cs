/*
 * Stand-in for the Unity engine's rendering, physics and GUI parts (Mesh, MeshFilter, Renderer,
 * Material, Texture, TextMesh, Camera, Collider, Rigidbody, Physics, GUILayout, Gizmos, AudioSource):
 * nothing is drawn; each keeps what the game scripts set so the start program can read it back.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object { }

	public class GUISkin : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
		public void SetMatrix(string property, Matrix4x4 matrix) { matrices[property] = matrix; }
	}

	public class Mesh : Object
	{
		private Vector3[] vertexArray = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals;
		public Vector2[] uv;
		public Bounds bounds;

		/// <summary>Setting the vertices recomputes the bounds.</summary>
		public Vector3[] vertices
		{
			get { return vertexArray; }
			set
			{
				vertexArray = value;
				if (value.Length == 0) { bounds = new Bounds(); return; }
				Vector3 lo = value[0], hi = value[0];
				foreach (Vector3 v in value)
				{
					lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
					hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
				}
				bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}

		public int vertexCount { get { return vertexArray.Length; } }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	/// <summary>World-space box of a local box, scaled and moved by the transform.</summary>
	static class World
	{
		public static Bounds Box(Transform t, Bounds local)
		{
			Vector3 s = t.localScale;
			for (Transform p = t.parent; p != null; p = p.parent) s = Vector3.Scale(s, p.localScale);
			Vector3 size = Vector3.Scale(local.size, s);
			return new Bounds(t.TransformPoint(local.center), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		private bool ownMaterial;

		/// <summary>The first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}

		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				if (text != null) return World.Box(transform, text.LocalBounds());
				MeshFilter f = GetComponent<MeshFilter>();
				if (f != null && f.sharedMesh != null) return World.Box(transform, f.sharedMesh.bounds);
				return new Bounds(transform.position, Vector3.zero);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	/// <summary>Each character is characterSize wide, capitals a half wider and spaces half as wide.</summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;

		internal Bounds LocalBounds()
		{
			string[] lines = text.Split('\n');
			float widest = 0;
			foreach (string line in lines)
			{
				float w = 0;
				foreach (char c in line) w += c == ' ' ? 0.5f : char.IsUpper(c) ? 1.5f : 1f;
				widest = Math.Max(widest, w);
			}
			return new Bounds(Vector3.zero, new Vector3(widest * characterSize, lines.Length * characterSize, 0));
		}
	}

	/// <summary>An orthographic camera looking down +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 100;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineLoop.objects)
					if (g.Live && g.tag == "MainCamera" && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, 0)), Vector3.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return World.Box(transform, new Bounds(center, size)); } }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public override Bounds bounds { get { return sharedMesh == null ? base.bounds : World.Box(transform, sharedMesh.bounds); } }
	}

	/// <summary>Moves non-kinematic bodies under gravity once a frame.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }

		internal static void Simulate(float dt)
		{
			foreach (GameObject g in EngineLoop.objects.ToArray())
			{
				Rigidbody b = g.Live ? g.GetComponent<Rigidbody>() : null;
				if (b == null || b.isKinematic) continue;
				b.velocity += Physics.gravity * dt;
				b.transform.position += b.velocity * dt;
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		}

		/// <summary>The nearest enabled collider on an active object, on a masked layer, whose world box the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (GameObject g in EngineLoop.objects.ToArray())
			{
				Collider c = g.Live ? g.GetComponent<Collider>() : null;
				float d;
				if (c == null || !c.enabled || (layerMask & (1 << g.layer)) == 0) continue;
				if (c.bounds.IntersectRay(ray, out d) && d <= best) { best = d; hit.collider = c; hit.distance = d; }
			}
			return hit.collider != null;
		}
	}

	/// <summary>A Button answers true once for each click that the start program queued with Click.</summary>
	public static class GUILayout
	{
		internal static List<string> clicks = new List<string>();
		public static List<string> shown = new List<string>();

		public static void Click(string text) { clicks.Add(text); }

		public static bool Button(string text) { shown.Add("[" + text + "]"); return clicks.Remove(text); }
		public static void Label(string text) { shown.Add(text); }
		public static void Space(float pixels) { }
	}

	public static class Gizmos
	{
		public static List<Rect> drawn = new List<Rect>();
		public static void DrawGUITexture(Rect screenRect, Texture texture) { drawn.Add(screenRect); }
	}

	public class AudioSource : Behaviour
	{
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
	}
}
