// Stand-in for Unity's physics (UnityEngine): box and sphere colliders, ray, line and sphere
// queries, trigger enter events and rigidbodies moved by their velocity on each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.layerNames, layerName); }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class PhysicMaterial : Object { }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;
		public Vector3 center;

		internal bool Live { get { return !m_destroyed && enabled && m_go.InScene && m_go.activeInHierarchy; } }
		public abstract Bounds bounds { get; }
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		// Distance along the ray to the surface, or -1 when it misses or starts inside.
		internal abstract float Cast(Ray ray);
		internal virtual bool Overlaps(Vector3 point, float radius)
		{
			return (bounds.ClosestPoint(point) - point).sqrMagnitude <= radius * radius;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 w = transform.TransformPoint(corner);
					min = Vector3.Min(min, w);
					max = Vector3.Max(max, w);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		internal override float Cast(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float tmin = float.MinValue, tmax = float.MaxValue;
			for (int a = 0; a < 3; a++)
			{
				float h = size[a] * 0.5f;
				if (Math.Abs(d[a]) < 1e-8f)
				{
					if (o[a] < -h || o[a] > h) return -1;
					continue;
				}
				float t1 = (-h - o[a]) / d[a], t2 = (h - o[a]) / d[a];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmax >= tmin && tmin >= 0 ? tmin : -1;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}

		public override Bounds bounds { get { return new Bounds(WorldCenter, Vector3.one * WorldRadius * 2f); } }

		internal override float Cast(Ray ray)
		{
			Vector3 oc = ray.origin - WorldCenter;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			if (c <= 0) return -1;
			float disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}

		internal override bool Overlaps(Vector3 point, float r)
		{
			float sum = r + WorldRadius;
			return (point - WorldCenter).sqrMagnitude <= sum * sum;
		}

		internal bool Overlaps(Collider other) { return other.Overlaps(WorldCenter, WorldRadius); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				// The velocity changes at once here, whereas Unity stores forces and applies them
				// at the next physics step, so reading velocity right after AddForce differs.
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			AddExplosionForce(force, position, radius, upwardsModifier, ForceMode.Force);
		}
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = position - Vector3.up * upwardsModifier, d = transform.position - from;
			float dist = Vector3.Distance(transform.position, position);
			if (radius > 0 && dist > radius) return;
			float falloff = radius > 0 ? 1f - dist / radius : 1f;
			AddForce(d.normalized * force * falloff, mode);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly int[] s_ignore = new int[32];
		static readonly HashSet<KeyValuePair<Collider, Collider>> s_overlaps = new HashSet<KeyValuePair<Collider, Collider>>();

		// Host: the layer collision matrix, which also filters trigger events.
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			s_ignore[layer1] |= 1 << layer2;
			s_ignore[layer2] |= 1 << layer1;
		}

		internal static void Reset() { s_overlaps.Clear(); Array.Clear(s_ignore, 0, 32); }

		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (((1 << go.layer) & layerMask) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>()) if (c.Live) list.Add(c);
			}
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders(layerMask))
			{
				float t = c.Cast(ray);
				if (t >= 0 && t <= best)
				{
					best = t;
					found = true;
					hitInfo = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = c };
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).FindAll(c => c.Overlaps(position, radius)).ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask)
		{
			return OverlapSphere(position, radius, layerMask).Length > 0;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Rigidbody rb in go.GetComponents<Rigidbody>())
				{
					if (rb.isKinematic) continue;
					if (rb.useGravity) rb.velocity += gravity * dt;
					// Bodies move by velocity alone; unlike Unity there is no collision response,
					// so a body passes straight through any collider.
					go.transform.position += rb.velocity * dt;
				}
			}
			List<Collider> all = Colliders(~0);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in all)
			{
				// Only trigger enter messages are sent, with no stay or exit. Unlike Unity,
				// neither side needs a Rigidbody, and a trigger is never paired with another
				// trigger.
				if (!trigger.isTrigger) continue;
				foreach (Collider other in all)
				{
					if (other.isTrigger || other.gameObject == trigger.gameObject) continue;
					if ((s_ignore[trigger.gameObject.layer] & (1 << other.gameObject.layer)) != 0) continue;
					SphereCollider sphere = trigger as SphereCollider;
					// A box trigger tests world-axis bounding boxes here, while Unity tests the
					// real shapes, so a rotated box trigger reaches past its corners.
					bool overlap = sphere != null ? sphere.Overlaps(other) : trigger.bounds.Intersects(other.bounds);
					if (!overlap) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(trigger, other);
					now.Add(pair);
					if (s_overlaps.Contains(pair)) continue;
					foreach (Component c in trigger.gameObject.m_components.ToArray()) Engine.SendTrigger(c, other);
					foreach (Component c in other.gameObject.m_components.ToArray()) Engine.SendTrigger(c, trigger);
				}
			}
			s_overlaps.Clear();
			s_overlaps.UnionWith(now);
		}
	}
}
