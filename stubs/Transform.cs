// Stand-in for Unity's Transform and RectTransform (UnityEngine): local pose, parents and
// world-space conversions.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if ((object)m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			Engine.Refresh(gameObject);
		}

		internal void ReplaceWith(Transform t)
		{
			t.m_go = m_go;
			t.m_parent = m_parent;
			t.m_children = m_children;
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
			if ((object)m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = t;
			foreach (Transform c in m_children) c.m_parent = t;
			m_go.m_components[m_go.m_components.IndexOf(this)] = t;
			m_go.m_transform = t;
		}

		public Transform root { get { return (object)m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public Transform Find(string n)
		{
			// Only direct children are matched, by exact name. Unity's Find also accepts a
			// slash-separated path into deeper children.
			foreach (Transform c in m_children) if (c.name == n) return c;
			return null;
		}

		public Vector3 position
		{
			get { return (object)m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get { return (object)m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		// Unity derives the rect from anchors; the stand-in keeps a size around anchoredPosition,
		// which stands for the centre in screen pixels, and the rect in local space around it.
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Rect rect
		{
			get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
		}
	}

	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			return rect.rect.Contains(screenPoint - rect.anchoredPosition);
		}
	}
}
