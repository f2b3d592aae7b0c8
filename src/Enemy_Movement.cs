using UnityEngine;

// Drives an enemy's NavMeshAgent for Enemy_Controller and reports when it has arrived.
[RequireComponent(typeof(NavMeshAgent))]
public class Enemy_Movement : MonoBehaviour
{
	public float moveSpeed = 1.5f;

	NavMeshAgent m_agent;
	Enemy_Animator m_enemyAnimator;

	public bool ReachedDestination { get; set; }

	void Awake()
	{
		m_agent = GetComponent<NavMeshAgent>();
		m_enemyAnimator = GetComponent<Enemy_Animator>();
	}

	void Update()
	{
		if (!ReachedDestination && m_agent.hasPath && m_agent.remainingDistance <= m_agent.stoppingDistance)
		{
			ReachedDestination = true;
		}
	}

	public void SetSpeed(float speed)
	{
		m_agent.speed = speed;

		if (m_enemyAnimator != null)
		{
			m_enemyAnimator.MoveSpeed = speed;
		}
	}

	public void WarpToPos(Vector3 pos)
	{
		m_agent.Warp(pos);
	}

	public void ResetPath()
	{
		m_agent.ResetPath();
		ReachedDestination = false;
	}

	public void SteerForTarget(Transform target, bool updateRotation)
	{
		// A stopped agent (attack, or killed while attacking) must move again on a new target.
		m_agent.updateRotation = updateRotation;
		m_agent.Resume();
		m_agent.SetDestination(target.position);
	}

	public void StopAgent(bool resetPath)
	{
		m_agent.Stop();

		if (resetPath)
		{
			m_agent.ResetPath();
		}
	}

	public void ResumeAgent()
	{
		m_agent.Resume();
	}
}
