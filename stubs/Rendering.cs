// Stand-in for Unity's rendering placeholders (UnityEngine): nothing is drawn. Renderers keep
// their bounds, the camera projects points to the screen, particles and lines keep their state.
using System;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Font : Object { }
	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		// Host: the size of what is drawn, around the object's origin.
		public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
		public Bounds bounds
		{
			// Rotation is ignored here, unlike Unity, whose renderer bounds enclose the rotated
			// mesh.
			get { return new Bounds(transform.TransformPoint(localBounds.center), Vector3.Scale(localBounds.size, transform.lossyScale)); }
		}
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public Color startColor, endColor;
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class ParticleSystem : Component
	{
		bool m_playing;
		public bool isPlaying { get { return m_playing && gameObject.activeInHierarchy; } }
		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Font font;
		public Material material;
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public static class Gizmos
	{
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
			return new Vector3(Screen.width * 0.5f * (1f + p.x / (z * t * aspect)), Screen.height * 0.5f * (1f + p.y / (z * t)), p.z);
		}
	}

	public static class GeometryUtility
	{
		// Left, right, bottom, top, near and far planes, normals pointing inside.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform tr = camera.transform;
			Vector3 pos = tr.position, f = tr.forward, u = tr.up, r = tr.right;
			float tv = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), th = tv * camera.aspect;
			return new Plane[]
			{
				new Plane(Vector3.Cross(u, f - r * th), pos),
				new Plane(Vector3.Cross(f + r * th, u), pos),
				new Plane(Vector3.Cross(f - u * tv, r), pos),
				new Plane(Vector3.Cross(r, f + u * tv), pos),
				new Plane(f, pos + f * camera.nearClipPlane),
				new Plane(-f, pos + f * camera.farClipPlane)
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 v = bounds.center;
				for (int a = 0; a < 3; a++) v[a] += p.normal[a] >= 0 ? bounds.extents[a] : -bounds.extents[a];
				if (p.GetDistanceToPoint(v) < 0) return false;
			}
			return true;
		}
	}
}
