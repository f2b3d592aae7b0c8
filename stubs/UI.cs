// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and
// immediate-mode GUI (UnityEngine.GUI). Nothing is drawn: the host reads texts and presses buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> m_calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in m_calls.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		/// <summary>
		/// Unlike Unity, which returns only targetGraphic as an Image, this falls back to an Image
		/// on the same object.
		/// </summary>
		public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float minValue = 0f;
		public float maxValue = 1f;
		float m_value;
		/// <summary>
		/// The clamp applies only when the value is set. Unlike Unity, changing minValue or
		/// maxValue later does not re-clamp the stored value, and no change event is raised.
		/// </summary>
		public float value { get { return m_value; } set { m_value = Mathf.Clamp(value, minValue, maxValue); } }
	}
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.UI;

	public class EventSystem
	{
		static readonly EventSystem s_current = new EventSystem();
		public static EventSystem current { get { return s_current; } }

		// True when the touch with this finger lies on a live button.
		public bool IsPointerOverGameObject(int pointerId)
		{
			foreach (Touch t in Input.touches)
			{
				if (t.fingerId != pointerId) continue;
				foreach (Object o in Engine.FindObjects(typeof(Button)))
				{
					Button b = (Button)o;
					if (b.isActiveAndEnabled && b.image != null && RectTransformUtility.RectangleContainsScreenPoint(b.image.rectTransform, t.position)) return true;
				}
			}
			return false;
		}
	}
}

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<KeyValuePair<Rect, string>> s_buttons = new List<KeyValuePair<Rect, string>>();
		static readonly List<string> s_labels = new List<string>();
		static Vector2? s_click, s_clickThisFrame;

		// Host: what the last frame's OnGUI drew, and a click for the next one.
		public static List<KeyValuePair<Rect, string>> buttons { get; private set; } = new List<KeyValuePair<Rect, string>>();
		public static List<string> labels { get; private set; } = new List<string>();
		public static void Click(Vector2 position) { s_click = position; }

		public static bool Button(Rect position, string text)
		{
			s_buttons.Add(new KeyValuePair<Rect, string>(position, text));
			return s_clickThisFrame.HasValue && position.Contains(s_clickThisFrame.Value);
		}

		public static void Label(Rect position, string text) { s_labels.Add(text); }

		internal static void BeginFrame()
		{
			s_clickThisFrame = s_click;
			s_click = null;
			s_buttons.Clear();
			s_labels.Clear();
		}

		internal static void EndFrame()
		{
			buttons = new List<KeyValuePair<Rect, string>>(s_buttons);
			labels = new List<string>(s_labels);
		}

		internal static void Reset() { s_click = null; buttons.Clear(); labels.Clear(); }
	}
}
