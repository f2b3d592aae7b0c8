// Stand-in for Unity's navigation (UnityEngine, Unity 5 layout): an agent walks in a straight
// line to its destination at its speed; off-mesh links only keep their flags.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updatePosition = true;
		public bool updateRotation = true;
		Vector3 m_destination, m_next, m_velocity;
		bool m_hasPath, m_stopped;

		public Vector3 destination { get { return m_destination; } }
		public bool hasPath { get { return m_hasPath; } }
		public float remainingDistance { get { return m_hasPath ? Vector3.Distance(m_next, m_destination) : 0f; } }
		public Vector3 velocity { get { return m_velocity; } }
		public Vector3 nextPosition { get { return m_next; } set { m_next = value; } }

		/// <summary>
		/// Always succeeds with no mesh query, and EngineTick then moves straight at full speed,
		/// unlike Unity's agent, which paths around the NavMesh and accelerates.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			m_destination = target;
			m_hasPath = true;
			return true;
		}
		public void ResetPath() { m_hasPath = false; }
		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition;
			m_next = newPosition;
			m_hasPath = false;
			return true;
		}
		public void Stop() { m_stopped = true; }
		public void Resume() { m_stopped = false; }

		internal override void EngineEnable() { m_next = transform.position; m_velocity = Vector3.zero; }

		internal override void EngineTick(float dt)
		{
			if (updatePosition) m_next = transform.position;
			Vector3 before = m_next;
			if (m_hasPath && !m_stopped) m_next = Vector3.MoveTowards(m_next, m_destination, speed * dt);
			Vector3 delta = m_next - before;
			m_velocity = dt > 0 ? delta / dt : Vector3.zero;
			if (updatePosition) transform.position = m_next;
			delta.y = 0;
			if (updateRotation && delta.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(delta);
		}
	}

	public class OffMeshLink : Component
	{
		public bool activated = true;
		public void UpdatePositions() { }
	}
}
