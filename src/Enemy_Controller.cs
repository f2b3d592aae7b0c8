/*
 * Runs an enemy's life as a state machine in which StateMethod holds the current per-frame
 * handler, called by Update unless the state is Dead. Each Enter method sets m_state and the next
 * handler, each State method checks its conditions every frame, and each Exit method switches
 * handlers. After Spawn, a fence enemy claims a free attack slot, attacks until the fence's health
 * is gone, then chases and bites the babe transform. A hit from Enemy_Health interrupts any of
 * these states. Death frees the spawner and the fence slot and may ask the active spawn event for
 * a respawn.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Enemy_Health))]
[RequireComponent(typeof(Enemy_Movement))]
[RequireComponent(typeof(AudioSource))]

public class Enemy_Controller : MonoBehaviour {
    /// <summary>
    /// Seconds passed to RequestRespawn after a kill; after a level load, spawnDelay is used
    /// instead.
    /// </summary>
    public float respawnDelay = 3f;
    /// <summary>
    /// When false, Spawn does nothing, including calls queued by SpawnAfterDelay.
    /// </summary>
    public bool canRespawn = true;

    /// <summary>
    /// When false, onHit is never subscribed, so hits never interrupt the current state, while
    /// death still applies.
    /// </summary>
    public bool hasHitState = true;

    public delegate void StateHandle();
    /// <summary>
    /// This is the current per-frame handler. Enter methods replace it, and Update skips it while
    /// m_state is Dead.
    /// </summary>
    public StateHandle StateMethod;

	public Enemy_Spawner spawner;
	public float spawnDelay;
	public AnimationProperties animProperties;
	public float shoutRandomChance = 0.2f;
	public AudioClip[] shouts;

	/// <summary>
	/// Must be set before Spawn or OnLevelLoaded, which read its babeController and call
	/// RequestRespawn.
	/// </summary>
	public Enemy_SpawnEvent ActiveSpawnEvent
	{
		get;
		set;
	}

	public Transform moveTarget;
	private Level_Fence m_fence;
	/// <summary>
	/// The fence slot this enemy has marked Occupied. Every path that drops it must clear Occupied
	/// so other enemies can take the slot.
	/// </summary>
	private Level_Fence_AttackPosition m_curFenceAttackPos;

	private Enemy_Movement m_movementScript;
	private Enemy_Health m_healthScript;

	private Animator m_animator;
	/// <summary>
	/// Full-path hashes of the hit states, in the same order as animProperties.hitAnims, so the
	/// index sent to HitAnimRandom maps to the state State_Hit waits on.
	/// </summary>
	private int[] m_hitAnimStates;
	private int m_currentHitAnimState;
	private EnemyState m_state;
    private Transform m_babeTransform;
	/// <summary>
	/// The onHit callback sets this, each active state reads it, and only ExitState_Hit and Spawn
	/// clear it.
	/// </summary>
	private bool m_isHit;
	private float m_attackTimer;
	private float m_shoutRandomTimer;

	private AudioSource m_audio;

	//  Animator stuff.
	private int m_hitID;
	private int m_hitAnimRandomID;
	private int m_defaultRunID;
    private int m_kickID;
    private int m_punchID;
    private int m_biteID;
	private int[] m_attackBabeIDs, m_attackFenceIDs;
    private int m_feedID;
	private int m_walkRandomID;
	private int m_runRandomID;
	
	public EnemyState State
	{
		get{
			return m_state;
		}
	}

    public Enemy_Movement MovementScript
    {
        get
        {
            return m_movementScript;
        }
    }

	//  Unity functions.

	private void Awake()
	{
		if(!m_movementScript)
		{
			m_movementScript = GetComponent<Enemy_Movement>();
		}

		if(!m_healthScript)
		{
			m_healthScript = GetComponent<Enemy_Health>();
		}

		if(!m_animator)
		{
			m_animator = GetComponent<Animator>();
		}

        if (hasHitState)
        {
            //  Setup callbacks.
            m_healthScript.onHit += new Enemy_Health.EventHandler(Health_OnHit);
        }

        m_healthScript.onDeath += new Enemy_Health.EventHandler(Health_OnDeath);

        m_audio = GetComponent<AudioSource>();

		m_hitID = Animator.StringToHash("Hit");
		m_hitAnimRandomID = Animator.StringToHash("HitAnimRandom");
		m_defaultRunID = Animator.StringToHash("DefaultRun");
        m_kickID = Animator.StringToHash("kick");
        m_punchID = Animator.StringToHash("punch");
        m_biteID = Animator.StringToHash("bite");
        m_feedID = Animator.StringToHash("feed");
		m_walkRandomID = Animator.StringToHash("walkRandom");
		m_runRandomID = Animator.StringToHash("runRandom");
		// Bite is the only babe attack, and kick and punch are the fence attacks; random picks
		// index into these arrays.
		m_attackBabeIDs = new int[]{ m_biteID };
		m_attackFenceIDs = new int[]{ m_kickID, m_punchID };
	}

	private void OnDestroy() 
    {
        if (hasHitState && m_healthScript != null)
        {
            m_healthScript.onHit -= new Enemy_Health.EventHandler(Health_OnHit);
        }

        // Removal builds new delegates over the same methods; this works because delegate equality
        // compares target and method.
        m_healthScript.onDeath -= new Enemy_Health.EventHandler(Health_OnDeath);
	}

	private void Start()
	{
		// Every enemy starts inactive and Dead, and appears only when Spawn runs.
		gameObject.SetActive(false);
		m_state = EnemyState.Dead;

		m_hitAnimStates = new int[animProperties.hitAnims.Length];

		for(int i = 0; i < animProperties.hitAnims.Length; i++)
		{

			// Builds a full path such as "Base Layer" + "." + "Hit1". The Animator state must
			// carry the clip's name for the hash to match fullPathHash in State_Hit.
			m_hitAnimStates[i] = Animator.StringToHash(animProperties.hitAnimLayer + "." + animProperties.hitAnims[i].name);
		}
	}

	private void Update()
	{
		if(State != EnemyState.Dead)
		{
			if(StateMethod != null)
			{
				StateMethod();
			}
		}
	}

	//  Public functions.

	public void Spawn()
	{
		if(canRespawn)
        {
            // The babe transform comes from the spawn event and is used for every later chase and
            // attack.
            m_babeTransform = ActiveSpawnEvent.babeController.transform;

            // Clears attack triggers left from the previous life so they don't fire right after
            // respawn.
            if(m_animator.isInitialized)
			{
				for(int i = 0; i < m_attackFenceIDs.Length; i++)
				{
					m_animator.ResetTrigger(m_attackFenceIDs[i]);
				}

				for(int i = 0; i < m_attackBabeIDs.Length; i++)
				{
					m_animator.ResetTrigger(m_attackBabeIDs[i]);
				}
			}
			
			// Releases the fence slot held in the previous life, if any.
			if(m_curFenceAttackPos != null)
			{
				m_curFenceAttackPos.Occupied = false;
				m_curFenceAttackPos = null;
			}

			m_isHit = false;
			m_state = EnemyState.Spawn;
			// EnterState_Spawn runs at once, not on the next Update; it activates the object and
			// warps it.
			StateMethod = EnterState_Spawn;
			StateMethod();
        }
	}

	public void SpawnAfterDelay(float delay)
	{
		// Only one Spawn is pending at a time; a call made while one is queued keeps the first
		// delay.
		if(!IsInvoking("Spawn"))
		{
			Invoke("Spawn", delay);
		}
	}

	/// <summary>
	/// Reached through Health_OnDeath. spawner must be non-null here, because it is dereferenced
	/// and then cleared.
	/// </summary>
	public void OnKilled()
	{
		m_animator.SetBool(m_hitID, false);
		if(m_curFenceAttackPos != null)
		{
			m_curFenceAttackPos.Occupied = false;
			m_curFenceAttackPos = null;
		}

		for(int i = 0; i < m_attackFenceIDs.Length; i++)
		{
			m_animator.ResetTrigger(m_attackFenceIDs[i]);
		}

		for(int i = 0; i < m_attackBabeIDs.Length; i++)
		{
			m_animator.ResetTrigger(m_attackBabeIDs[i]);
		}

        spawner.Occupied = false;
        spawner = null;

        //  Update level counter.
        bool spawnAgain = Level_Manager.Instance.AddEnemiesKilled();

        //  Request this enemy to respawn.
        if(spawnAgain)
        {
            ActiveSpawnEvent.RequestRespawn(this, respawnDelay);
        }

		//  Deactivate.
		m_state = EnemyState.Dead;
	}

	public void OnLevelLoaded()
	{
		// A pending Spawn is cancelled so that only the request below brings the enemy back.
		if(IsInvoking("Spawn"))
		{
			CancelInvoke("Spawn");
		}

		m_state = EnemyState.Dead;
		gameObject.SetActive(false);
		spawner = null;

        //  Request to spawn.
        ActiveSpawnEvent.RequestRespawn(this, spawnDelay);

		if(m_animator.isInitialized)
		{
			m_animator.SetBool(m_hitID, false);
		}
	}

	/// <summary>
	/// Unlike OnKilled, this keeps the spawner reference and asks for no respawn.
	/// </summary>
	public void OnGameOver()
	{
		if(IsInvoking("Spawn"))
		{
			CancelInvoke("Spawn");
		}

		if(spawner != null)
		{
			spawner.Occupied = false;
		}

		m_state = EnemyState.Dead;
		gameObject.SetActive(false);
	}

	//  State functions.
	private void EnterState_Spawn()
	{
		m_state = EnemyState.Spawn;
        gameObject.SetActive(true);
        // The enemy warps to the spawn point, then its old path is cleared so it doesn't resume
        // the previous life's route.
        m_movementScript.WarpToPos(spawner.transform.position);
        m_movementScript.ResetPath();
        

		if(spawner.moveTargetType == Enemy_Spawner.MoveTargetType.Fence)
		{
			moveTarget = spawner.moveTarget;
			m_fence = spawner.moveTarget.GetComponent<Level_Fence>();

			// Takes the first free attack slot. If all are taken, moveTarget stays the fence
			// itself and m_curFenceAttackPos stays null.
			for(int i = 0; i < m_fence.attackPositions.Length; i++)
			{
				if(!m_fence.attackPositions[i].Occupied)
				{
					m_curFenceAttackPos = m_fence.attackPositions[i];
					m_curFenceAttackPos.Occupied = true;
					moveTarget = m_curFenceAttackPos.transform;
					break;
				}
			}
		}
		else if(spawner.moveTargetType == Enemy_Spawner.MoveTargetType.Babe)
		{
			// This uses m_babeTransform, which Spawn cached before calling here.
			moveTarget = m_babeTransform;
		}

		m_healthScript.Respawn();
		StateMethod = State_Spawn;
	}

	private void State_Spawn()
	{
		// With int arguments Random.Range excludes the max, so each float gets 0 or 1.
		m_animator.SetFloat(m_walkRandomID, Random.Range(0,2));
		m_animator.SetFloat(m_runRandomID, Random.Range(0,2));
		if(spawner.moveTargetType == Enemy_Spawner.MoveTargetType.Fence)
		{
			// A fence already at zero health is skipped, and the enemy goes straight for the babe.
			if(m_fence.CurHealth > 0)
			{
				ExitState_Spawn(EnterState_MoveToFence);
			}
			else
			{
                //  Directly go after babe.
                moveTarget = m_babeTransform;
				ExitState_Spawn(EnterState_Move);
			}
		}
		else if(spawner.moveTargetType == Enemy_Spawner.MoveTargetType.Babe)
		{
			ExitState_Spawn(EnterState_Move);
		}
	}

	private void ExitState_Spawn(StateHandle targetState)
	{
		StateMethod = targetState;
	}

	private void EnterState_MoveToFence()
	{
		m_state = EnemyState.MoveToFence;
		m_movementScript.SteerForTarget(moveTarget, true);
		m_animator.SetBool(m_defaultRunID, animProperties.runByDefault);
		m_shoutRandomTimer = Random.Range(0.5f, 1f);

		StateMethod = State_MoveToFence;
	}

	private void State_MoveToFence()
	{
		// Every 0.5 to 1 seconds the enemy rolls shoutRandomChance; at 0.2 about one roll in five
		// shouts, and only if nothing is already playing.
		if(m_shoutRandomTimer <= 0f)
		{
			m_shoutRandomTimer = Random.Range(0.5f, 1f);

			if(Random.value < shoutRandomChance && !m_audio.isPlaying)
			{
				m_audio.clip = shouts[Random.Range(0, shouts.Length)];
				m_audio.Play();
			}
		}

		m_shoutRandomTimer -= Time.deltaTime;

		// The three checks below run in order and each can overwrite StateMethod, so on one frame
		// a hit beats arrival, and arrival beats the fence falling.
		if(m_fence.CurHealth <= 0)
		{
			//  Fence is destroyed.
			
			moveTarget = m_babeTransform;
		
			ExitState_MoveToFence(EnterState_Move);
		}

		// Without a slot, arrival at the fence is enough; with a slot, the enemy must also be
		// within 5 units of it.
		if(m_movementScript.ReachedDestination && (m_curFenceAttackPos == null || Vector3.Distance(transform.position, m_curFenceAttackPos.transform.position) < 5f))
		{
			ExitState_MoveToFence(EnterState_AttackFence);
		}

		if(m_isHit)
		{
			ExitState_MoveToFence(EnterState_Hit);
		}
	}

	private void ExitState_MoveToFence(StateHandle targetState)
	{

		StateMethod = targetState;
	}

	private void EnterState_AttackFence()
	{
		m_state = EnemyState.AttackFence;

		// Triggers are reset before one is set, so only the chosen attack is pending.
		for(int i = 0; i < m_attackFenceIDs.Length; i++)
		{
			m_animator.ResetTrigger(m_attackFenceIDs[i]);
		}
		m_animator.SetTrigger(m_attackFenceIDs[Random.Range(0, m_attackFenceIDs.Length)]);
		m_attackTimer = 0f;

		if(Random.value < shoutRandomChance && !m_audio.isPlaying)
		{
			m_audio.clip = shouts[Random.Range(0, shouts.Length)];
			m_audio.Play();
		}

		StateMethod = State_AttackFence;
	}

	private void State_AttackFence()
	{
		if(m_fence.CurHealth <= 0)
		{
			//  Fence is destroyed.
			moveTarget = m_babeTransform;
		
			for(int i = 0; i < m_attackFenceIDs.Length; i++)
			{
				m_animator.ResetTrigger(m_attackFenceIDs[i]);
			}

			m_movementScript.ResetPath();
			ExitState_AttackFence(EnterState_Move);
		}
		else
		{
			// With no slot, the enemy retries each frame to claim one another enemy has freed; no
			// fence attack is triggered until it does.
			if(m_curFenceAttackPos == null)
			{
				//  Reset to any other attack position.
				for(int i = 0; i < m_fence.attackPositions.Length; i++)
				{
					if(!m_fence.attackPositions[i].Occupied)
					{
						m_curFenceAttackPos = m_fence.attackPositions[i];
						m_curFenceAttackPos.Occupied = true;
						moveTarget = m_curFenceAttackPos.transform;
						break;
					}
				}
			}
			else
			{
				// A factor of 8 times deltaTime turns the enemy about 13% of the way per frame at
				// 60 frames per second.
				transform.rotation = Quaternion.Slerp(transform.rotation, m_curFenceAttackPos.transform.rotation, 8f * Time.deltaTime);

				// A random fence attack is re-triggered roughly every 0.3 seconds.
				if(m_attackTimer > 0.3f)
				{
					if(Random.value < shoutRandomChance && !m_audio.isPlaying)
					{
						m_audio.clip = shouts[Random.Range(0, shouts.Length)];
						m_audio.Play();
					}

					m_attackTimer = 0f;
					m_animator.SetTrigger(m_attackFenceIDs[Random.Range(0, m_attackFenceIDs.Length)]);
				}

				m_attackTimer += Time.deltaTime;
			}
		}

		if(m_isHit)
		{
			ExitState_AttackFence(EnterState_Hit);
		}
	}

	private void ExitState_AttackFence(StateHandle targetState)
	{
		StateMethod = targetState;
	}

	private void EnterState_Move()
	{
		m_state = EnemyState.Move;

		m_movementScript.SteerForTarget(moveTarget, true);
		m_animator.SetBool(m_defaultRunID, animProperties.runByDefault);
		m_shoutRandomTimer = Random.Range(0.5f, 1f);

		StateMethod = State_Move;
	}

	private void State_Move()
	{

		// Within 1 unit of the babe, the enemy attacks whatever moveTarget is.
		if(Vector3.Distance(transform.position, m_babeTransform.position) < 1f)
		{
			m_movementScript.ReachedDestination = true;
			m_movementScript.StopAgent(true);
			ExitState_Move(EnterState_Attack);
		}
		else
		{
			if(moveTarget != null)
			{
				// Re-steering every frame follows a target that moves.
				m_movementScript.SteerForTarget(moveTarget, true);
			}

			//  Random shouts. But only when not playing anything.
			if(m_shoutRandomTimer <= 0f)
			{
				m_shoutRandomTimer = Random.Range(0.5f, 1f);

				if(Random.value < shoutRandomChance && !m_audio.isPlaying)
				{
					m_audio.clip = shouts[Random.Range(0, shouts.Length)];
					m_audio.Play();
				}
			}

			m_shoutRandomTimer -= Time.deltaTime;

			if(m_movementScript.ReachedDestination)
			{
				m_movementScript.SteerForTarget(moveTarget, true);
			}

			if(m_isHit)
			{
				ExitState_Move(EnterState_Hit);
			}
		}
	}

	private void ExitState_Move(StateHandle targetState)
	{
		StateMethod = targetState;
	}

	private void EnterState_Attack()
	{
		m_state = EnemyState.Attack;
		m_animator.SetTrigger(m_attackBabeIDs[Random.Range(0, m_attackBabeIDs.Length)]);
		m_attackTimer = 0f;

		if(Random.value < shoutRandomChance && !m_audio.isPlaying)
		{
			m_audio.clip = shouts[Random.Range(0, shouts.Length)];
			m_audio.Play();
		}

		StateMethod = State_Attack;
	}

	private void State_Attack()
	{
		// The enemy faces the babe only while layer 0 is in neither the bite state nor the feed
		// state.
		if(!m_animator.GetCurrentAnimatorStateInfo(0).shortNameHash.Equals(m_biteID))
        {
			if(!m_animator.GetCurrentAnimatorStateInfo(0).shortNameHash.Equals(m_feedID))
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(m_babeTransform.position - transform.position), 8f * Time.deltaTime);
            }
        }

		// The 1-unit threshold matches the one in State_Move, so the enemy switches back as soon
		// as the babe is out of reach.
		if(Vector3.Distance(transform.position, m_babeTransform.position) >= 1f)
		{
			ExitState_Attack(EnterState_Move);
		}
		else
		{
			// This reads Level_Manager's active spawn event, not ActiveSpawnEvent.
			if(Level_Manager.Instance.activeSpawnEvent.babeController.Killed)
			{
				// The feed trigger is set on every frame while the babe is killed.
				m_animator.SetTrigger(m_feedID);
			}
			else
			{
				// Without a kill, a bite is re-triggered about once a second.
				if(m_attackTimer > 1f)
				{
					if(Random.value < shoutRandomChance && !m_audio.isPlaying)
					{
						m_audio.clip = shouts[Random.Range(0, shouts.Length)];
						m_audio.Play();
					}

					m_attackTimer = 0f;
					m_animator.SetTrigger(m_attackBabeIDs[Random.Range(0, m_attackBabeIDs.Length)]);
				}

				m_attackTimer += Time.deltaTime;
			}
		}

		if(m_isHit)
		{
			ExitState_Attack(EnterState_Hit);
		}
	}

	private void ExitState_Attack(StateHandle targetState)
	{
		// Pending bite triggers are cleared so they can't fire after the enemy leaves the attack.
		for(int i = 0; i < m_attackBabeIDs.Length; i++)
		{
			m_animator.ResetTrigger(m_attackBabeIDs[i]);
		}
		StateMethod = targetState;
	}


	private void EnterState_Hit()
	{
		m_state = EnemyState.Hit;

		StateMethod = State_Hit;

		// An int Range excludes the max, so i is a valid index into both hitAnims and
		// m_hitAnimStates.
		int i = Random.Range(0, animProperties.hitAnims.Length);

		m_currentHitAnimState = m_hitAnimStates[i];
		m_animator.SetInteger(m_hitAnimRandomID, i);
		m_animator.SetBool(m_hitID, true);
		m_movementScript.StopAgent(false);
	}

	private void State_Hit()
	{
		// The enemy stays while layer 0 plays the chosen hit state, and leaves on the first frame
		// it is elsewhere.
		if(m_animator.GetCurrentAnimatorStateInfo(0).fullPathHash == m_currentHitAnimState)
        {
            return;
        }

        // moveTarget shows which phase was interrupted: the babe leads back to Move, anything else
        // back to the fence.
        if (moveTarget == m_babeTransform)
        {
            ExitState_Hit(EnterState_Move);
        }
        else
        {
            ExitState_Hit(EnterState_MoveToFence);
        }
	}

	private void ExitState_Hit(StateHandle targetState)
	{
		m_animator.SetBool(m_hitID, false);
		m_movementScript.ResumeAgent();
		StateMethod = targetState;
		// m_isHit is cleared on exit, so a hit that arrives while already in Hit causes no second
		// Hit.
		m_isHit = false;
	}

    //  Health callbacks.
    private void Health_OnHit()
	{
		m_isHit = true;
	}

    private void Health_OnDeath()
    {
        // Dead is set before OnKilled, so Update stops running StateMethod.
        m_state = EnemyState.Dead;
		OnKilled();
    }

	//  Animator event callbacks.
	public void OnAttackFence(int damage)
	{
		// m_fence is assigned only for Fence spawners.
		m_fence.SetDamage(damage);
	}
}
