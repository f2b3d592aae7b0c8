// Stand-in for Unity's animation and audio (UnityEngine): clips with a length and timed events,
// a Mecanim Animator whose states and parameter transitions the host names, the legacy Animation
// component, and AudioSource/AudioClip that "play" for the clip's length. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	[Serializable]
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		// Root motion per second, in the animated object's local space.
		public Vector3 averageSpeed;
		List<AnimationEvent> m_events = new List<AnimationEvent>();
		public AnimationEvent[] events { get { return m_events.ToArray(); } }
		public void AddEvent(AnimationEvent e) { m_events.Add(e); }

		internal bool Loops { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }

		// Sends the events whose time lies in [from, to) to the scripts of go.
		internal void FireEvents(GameObject go, float from, float to)
		{
			foreach (AnimationEvent e in m_events.ToArray())
			{
				// Every event is sent its intParameter, whatever the receiving method takes,
				// unlike Unity, which passes the float, int, string or object argument that the
				// method's signature asks for.
				if (e.time >= from && e.time < to && go.activeInHierarchy) go.SendMessage(e.functionName, e.intParameter);
			}
		}
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
		public int fullPathHash;
		public float normalizedTime;
	}

	public class Animator : Behaviour
	{
		[Serializable]
		public class State { public string name; public AnimationClip clip; }

		[Serializable]
		public class Transition { public string parameter; public string state; public bool fromAnyState; public string intParameter; public int intValue; }

		// Host: the controller. States by name, the state it rests in, and which trigger or bool
		// parameter (optionally with an int parameter's value) moves it to which state, from the
		// resting state or from any state. A finished clip, or a bool turned off, returns it to rest.
		public string defaultState = "Idle";
		public List<State> states = new List<State>();
		public List<Transition> transitions = new List<Transition>();
		public float speed = 1f;

		[NonSerialized] Dictionary<int, float> m_params = new Dictionary<int, float>();
		[NonSerialized] HashSet<int> m_triggers = new HashSet<int>();
		[NonSerialized] Dictionary<int, bool> m_lastBools = new Dictionary<int, bool>();
		[NonSerialized] string m_state;
		[NonSerialized] Transition m_enteredBy;
		[NonSerialized] float m_time;
		[NonSerialized] Vector3 m_rootPosition;
		[NonSerialized] Quaternion m_rootRotation = Quaternion.identity;

		public void AddState(string name, AnimationClip clip) { states.Add(new State { name = name, clip = clip }); }
		public void AddTransition(string parameter, string state, bool fromAnyState = false, string intParameter = null, int intValue = 0)
		{
			transitions.Add(new Transition { parameter = parameter, state = state, fromAnyState = fromAnyState, intParameter = intParameter, intValue = intValue });
		}

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char ch in name) { h ^= ch; h *= 16777619; }
			return (int)h;
		}

		public bool isInitialized { get { return m_live; } }
		public Vector3 rootPosition { get { return m_rootPosition; } }
		public Quaternion rootRotation { get { return m_rootRotation; } }
		public string currentState { get { return m_state ?? defaultState; } }

		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		/// <summary>
		/// Any name is accepted and stored here, unlike Unity, which warns when the controller has
		/// no such parameter; floats, ints and bools also share one table.
		/// </summary>
		public void SetFloat(int id, float value) { m_params[id] = value; }
		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
		public void SetInteger(int id, int value) { m_params[id] = value; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { m_params[id] = value ? 1f : 0f; }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { m_triggers.Add(id); }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { m_triggers.Remove(id); }

		public void Play(string stateName) { Enter(stateName, null); }

		/// <summary>
		/// layerIndex is ignored, and a looping state's normalizedTime stays below 1 because its
		/// time is wrapped, unlike Unity, where the integer part counts completed loops.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			State s = Find(currentState);
			float length = s != null && s.clip != null ? s.clip.length : 1f;
			return new AnimatorStateInfo
			{
				shortNameHash = StringToHash(currentState),
				fullPathHash = StringToHash("Base Layer." + currentState),
				normalizedTime = m_time / length
			};
		}

		State Find(string name) { return states.Find(s => s.name == name); }

		void Enter(string state, Transition by)
		{
			m_state = state;
			m_enteredBy = by;
			m_time = 0f;
		}

		internal override void EngineEnable()
		{
			m_params.Clear();
			m_triggers.Clear();
			m_lastBools.Clear();
			Enter(defaultState, null);
			m_rootPosition = transform.position;
			m_rootRotation = transform.rotation;
		}

		internal override void EngineTick(float dt)
		{
			foreach (Transition t in transitions)
			{
				int id = StringToHash(t.parameter);
				float iv;
				if (!t.fromAnyState && currentState != defaultState) continue;
				if (t.intParameter != null && (!m_params.TryGetValue(StringToHash(t.intParameter), out iv) || (int)iv != t.intValue)) continue;
				if (m_triggers.Remove(id)) { Enter(t.state, t); break; }
				float v;
				bool now = m_params.TryGetValue(id, out v) && v != 0f, before;
				m_lastBools.TryGetValue(id, out before);
				if (now && !before && currentState != t.state) { Enter(t.state, t); break; }
			}
			foreach (Transition t in transitions)
			{
				int id = StringToHash(t.parameter);
				float v;
				m_lastBools[id] = m_params.TryGetValue(id, out v) && v != 0f;
			}
			if (m_enteredBy != null && !m_triggers.Contains(StringToHash(m_enteredBy.parameter)) && IsBool(m_enteredBy) && !GetBoolId(m_enteredBy.parameter))
			{
				Enter(defaultState, null);
			}

			State state = Find(currentState);
			float step = dt * speed, from = m_time;
			m_time += step;
			if (state != null && state.clip != null)
			{
				AnimationClip clip = state.clip;
				clip.FireEvents(gameObject, from, m_time);
				if (m_time >= clip.length)
				{
					if (clip.Loops && clip.length > 0)
					{
						m_time %= clip.length;
						clip.FireEvents(gameObject, 0f, m_time);
					}
					else if (currentState != defaultState) Enter(defaultState, null);
				}
				m_rootPosition = transform.position + transform.rotation * clip.averageSpeed * step;
			}
			else m_rootPosition = transform.position;
			m_rootRotation = transform.rotation;
			foreach (Component c in gameObject.m_components.ToArray())
			{
				if (c is MonoBehaviour && c.m_live) Engine.CallMessage(c, "OnAnimatorMove", null);
			}
		}

		bool IsBool(Transition t) { return m_params.ContainsKey(StringToHash(t.parameter)); }
		bool GetBoolId(string name) { float v; return m_params.TryGetValue(StringToHash(name), out v) && v != 0f; }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public int layer;
		public float time;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		public List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] Dictionary<string, AnimationState> m_states;
		[NonSerialized] AnimationState m_playing;

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips.Add(clip);
			m_states = null;
		}

		public AnimationState this[string name]
		{
			get
			{
				if (m_states == null)
				{
					m_states = new Dictionary<string, AnimationState>();
					foreach (AnimationClip c in clips) m_states[c.name] = new AnimationState { name = c.name, clip = c };
				}
				AnimationState s;
				return m_states.TryGetValue(name, out s) ? s : null;
			}
		}

		public bool isPlaying { get { return m_playing != null && m_live; } }

		public bool Play()
		{
			if (clip == null) return false;
			AnimationState s = this[clip.name];
			if (s == null || s.clip != clip) s = new AnimationState { name = clip.name, clip = clip };
			return Start(s);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			return s != null && Start(s);
		}

		public void CrossFade(string animation)
		{
			// The stub switches clips at once with no blend, unlike Unity, which fades over 0.3 s
			// by default.
			if (m_playing == null || m_playing.name != animation) Play(animation);
		}

		public void Stop() { m_playing = null; }
		public void Rewind() { if (m_playing != null) m_playing.time = 0f; }

		bool Start(AnimationState s)
		{
			if (!m_live) return false;
			s.time = 0f;
			m_playing = s;
			return true;
		}

		internal override void EngineEnable() { if (playAutomatically && clip != null) Play(); }
		internal override void EngineDisable() { m_playing = null; }

		internal override void EngineTick(float dt)
		{
			AnimationState s = m_playing;
			if (s == null) return;
			float from = s.time;
			s.time += dt * s.speed;
			s.clip.FireEvents(gameObject, from, s.time);
			if (s.time < s.clip.length) return;
			if (wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.Loop || s.clip.Loops)
			{
				s.time = s.clip.length > 0 ? s.time % s.clip.length : 0f;
				s.clip.FireEvents(gameObject, 0f, s.time);
			}
			else if (m_playing == s) m_playing = null;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		bool m_loop;
		[NonSerialized] bool m_playing;
		[NonSerialized] float m_start;

		public bool loop
		{
			get { return m_loop; }
			set
			{
				// A looping clip that stops looping finishes the pass it is in.
				if (m_loop && !value && m_playing && clip != null && clip.length > 0)
				{
					float now = Time.unscaledTime;
					if (now > m_start) m_start += (float)Math.Floor((now - m_start) / clip.length) * clip.length;
				}
				m_loop = value;
			}
		}

		public bool isPlaying
		{
			get
			{
				float now = Time.unscaledTime;
				return m_playing && m_live && clip != null && now >= m_start && (m_loop || now < m_start + clip.length);
			}
		}

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay)
		{
			if (!m_live || clip == null) return;
			m_playing = true;
			m_start = Time.unscaledTime + delay;
		}
		public void Stop() { m_playing = false; }

		internal override void EngineEnable() { if (playOnAwake) Play(); }
		internal override void EngineDisable() { m_playing = false; }
	}
}
