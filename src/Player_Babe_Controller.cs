using UnityEngine;
using System;
using System.Collections.Generic;

// Controller for BabeMode character.
// Uses Nav Agent to move between the HidingPoints, allowing the player time to take their shots.
// Animations are animated through code instead of transition for extra control.
[RequireComponent (typeof (NavMeshAgent))]
[RequireComponent (typeof (Animator))]
public class Player_Babe_Controller : MonoBehaviour
{
	[System.Serializable]
	public class HidingPoint
	{
		public Transform hidingPosTransform;
		public float time;
		public Vector2 coverAnimBlend;
	}
	
	// Delegate for State Method
	public delegate void StateHandle();
	public StateHandle StateMethod;
	
	// Spawn Point, array of HidingPoints, and variable for the current point the character is using
	public Transform spawnPoint;
	[HideInInspector]
	public HidingPoint[] hidingPoints;
	private List<HidingPoint> m_availableHidingPoints;
	private HidingPoint m_curHidingPoint;
	private float m_curPointTimer;
	
	// Kill variables
	public float enemyCheckRadius = 5.0f;
	private float m_killTimer;
	public float killTime = 5.0f;
	private int m_enemyLayer;
	private bool m_enemyInRange;
	
	// Level_ZombieAlarm GameObject to Start and Stop the alarm sound
	public Level_ZombieAlarmTrigger alarmTrigger;
	
	// Timer for the cover animation blend and the Animator component
	private float m_coverBlendTimer;
	private Animator m_animator;
	
	// Babe Audio
	public Player_Babe_Audio babeAudio;
	private bool m_hideAudioPlayed;
	private float m_moveAudioTimer;
	private int m_previousCombo;
	private bool m_playCheerAudio;
	private float m_cheerAudioTimer;
	
	// Ragdoll GameObject
	public Player_Babe_Ragdoll ragdoll;
	private bool m_killed;
	
	// Agent, transform, and movement variables
	private NavMeshAgent m_agent;
	private Transform m_transform;
	private Vector2 m_smoothDeltaPosition = Vector2.zero;
	private Vector2 m_velocity = Vector2.zero;
	
	// Transform of Mesh and the Renderer
	public Transform modelMesh;
	public Renderer modelRenderer;
	
	// Animator Hashes
	private int m_animSpeedHash;
	private int m_animCoverHash;
	private int m_animScaredHash;
	private int m_animCoverXHash;
	private int m_animCoverYHash;

	// Spawn Event
	public Enemy_SpawnEvent ActiveSpawnEvent { get; set; }

	// Property for the current HidingPoint
	public HidingPoint CurHidingPoint
	{
		get { return m_curHidingPoint; }
	}

	// Public bool for when the babe is killed
	public bool Killed
	{
		get { return m_killed; }
	}

	// Do initial component grabs and Animator Hash setup
	void Awake ()
	{
		m_transform = transform;
		if(!m_animator)
		{
			m_animator = GetComponent<Animator>();
		}
		m_agent = GetComponent<NavMeshAgent>();
		
		m_animSpeedHash = Animator.StringToHash("velocity");
		m_animCoverHash = Animator.StringToHash("cover");
		m_animScaredHash = Animator.StringToHash("scared");
        m_animCoverXHash = Animator.StringToHash("coverX");
        m_animCoverYHash = Animator.StringToHash("coverY");
		
		m_enemyLayer = LayerMask.NameToLayer("Enemy");
	}

	void OnEnable()
	{
		Enemy_Health.onHeadshotKill += HandleHeadshotKill;
	}

	void OnDisable()
	{
		Enemy_Health.onHeadshotKill -= HandleHeadshotKill;
	}

	void OnDestroy()
	{
		// Nothing.
	}

	// Set the gameObject to idle, stop the agent from moving the transform, and grab the current combo for battle cry cheers
	void Start ()
	{
		gameObject.SetActive(false);
		m_agent.updatePosition = false;	
		m_previousCombo = Player_ComboController.Instance.CurCombo;
	}

	void Update ()
	{
		// Invoke the current State Method
		if(StateMethod != null)
		{
			StateMethod();
		}
		
		// Play battle cry audio every time the player goals
		if(m_playCheerAudio)
		{
			if(m_cheerAudioTimer <= 0)
			{
				m_playCheerAudio = false;
				babeAudio.PlayClip(Player_Babe_Audio.AudioState.Cheer);
			}
			m_cheerAudioTimer -= Time.deltaTime;
		}
		
		// Play negative voice effect if needed
		if(m_previousCombo > Player_ComboController.Instance.CurCombo)
		{
			babeAudio.PlayClip(Player_Babe_Audio.AudioState.Fail);
		}
		m_previousCombo = Player_ComboController.Instance.CurCombo;
		
		// Timer
		m_curPointTimer += Time.deltaTime;
		if(m_curHidingPoint != null)
		{
			// Go into Move State from Hide if another point is still available and the timer has gone over limit
			if(m_curPointTimer >= m_curHidingPoint.time && m_availableHidingPoints.Count > 1 && StateMethod == State_Hide)
			{
				m_animator.SetBool(m_animCoverHash, false);
				m_animator.SetBool(m_animScaredHash, false);
				if(!m_animator.GetCurrentAnimatorStateInfo(0).shortNameHash.Equals(m_animCoverHash))
				{
					m_curPointTimer = 0;
					m_availableHidingPoints.Remove(m_curHidingPoint);
					ExitState_Hide(EnterState_Move);
				}
			}
		}
		
		// If the game is in Play or Cutscene, determine the character's velocity
		if(Player_Manager.Instance.gameState == GameState.Play || Player_Manager.Instance.gameState == GameState.Cutscene)
		{
			Vector3 worldDeltaPosition = m_agent.nextPosition - transform.position;
		    
		    float dx = Vector3.Dot(transform.right, worldDeltaPosition);
		    float dy = Vector3.Dot(transform.forward, worldDeltaPosition);
		    Vector2 deltaPosition = new Vector2 (dx, dy);
		   
		    float smooth = Mathf.Min(1.0f, Time.deltaTime/0.15f);
		    m_smoothDeltaPosition = Vector2.Lerp(m_smoothDeltaPosition, deltaPosition, smooth);
		    
		    if (Time.deltaTime > 1e-5f)
		    {
		        m_velocity = m_smoothDeltaPosition / Time.deltaTime;
		    }
		    
		    m_animator.SetFloat(m_animSpeedHash, m_velocity.y);
		}
	}

	void OnAnimatorMove()
	{
		// Update transform to the agent's next position when being animated
		m_transform.position = m_agent.nextPosition;
	}

	// Function to power up the Babe before spawn, which is where she transitions to the first hide point she chooses
	public void Spawn()
	{
		m_killed = false;
		m_curPointTimer = 0.0f;
		m_availableHidingPoints = new List<HidingPoint>(hidingPoints);

        if (m_animator.isInitialized)
        {
            m_animator.SetBool(m_animCoverHash, false);
            m_animator.SetBool(m_animScaredHash, false);
        }
		
		m_agent.updateRotation = true;
		m_enemyInRange = false;
		m_killTimer = killTime;
		
		// Disable Ragdoll
		ragdoll.DisableRagdoll();

		// If the game is in Cutscene, set the gameState to Play so that it can happen
		if(Player_Manager.Instance.gameState == GameState.Cutscene)
		{
			Player_Manager.Instance.gameState = GameState.Play;
		}
		
		// Invoke Spawn State
		StateMethod = EnterState_Spawn;
		StateMethod();
	}

	// Spawn after the given delay, unless a spawn is already pending
	public void SpawnAfterDelay(float delay)
	{	
		if(!IsInvoking("Spawn"))
		{
			Invoke("Spawn", delay);
		}
	}
	
	// Functions for when the level is loaded or the game is over
	public void OnLevelLoaded()
	{
		if(IsInvoking("Spawn"))
        {
            CancelInvoke("Spawn");
        }

		ragdoll.gameObject.SetActive(false);
		ragdoll.enabled = false;
		gameObject.SetActive(false);		
		SpawnAfterDelay(1.0f);
	}

	public void OnGameOver()
	{
		if(IsInvoking("Spawn"))
        {
            CancelInvoke("Spawn");
        }
		gameObject.SetActive(false);
	}



	// ~~~ State and Exit Functions ### START ### ~~~

	// Spawn State
	// The Enter function enables the gameObject and transitions to the Spawn State
	void EnterState_Spawn()
	{
		m_transform.position = spawnPoint.position;
		m_transform.rotation = spawnPoint.rotation;

		gameObject.SetActive(true);
		
		StateMethod = State_Spawn;
	}
	// The Spawn State and exit function transitions into the Move State
	void State_Spawn()
	{
		ExitState_Spawn(EnterState_Move);
	}
	void ExitState_Spawn(StateHandle targetState)
	{
		StateMethod = targetState;
	}

	// Move State
	// The Enter function determines the HidingPoint location that is closest in distance and starts the Move state and Audio
	void EnterState_Move()
	{
		if(m_availableHidingPoints.Count > 0)
		{
			m_curHidingPoint = FindClosestHidingPoint();
			m_moveAudioTimer = UnityEngine.Random.Range(0.5f, 2.0f);
			
			m_agent.SetDestination(m_curHidingPoint.hidingPosTransform.position);
			StateMethod = State_Move;
		}
	}
	// The Move State turns the random timer for the Babe's Audio and transitions into the Hide State when agent reaches destination
	void State_Move()
	{
		if(m_moveAudioTimer <= 0.0f)
		{
			m_moveAudioTimer = UnityEngine.Random.Range(0.5f, 2.0f);
			babeAudio.PlayClip(Player_Babe_Audio.AudioState.Run);
		}
		m_moveAudioTimer -= Time.deltaTime;
		
		if(!m_agent.hasPath || m_agent.remainingDistance <= m_agent.stoppingDistance)
		{
			ExitState_Move(EnterState_Hide);
		}
	}
	void ExitState_Move(StateHandle targetState)
	{
		StateMethod = targetState;
	}
	
	// Hide State
	// The Enter function starts the cover animation and resets the hide timers
	void EnterState_Hide()
	{
		m_agent.updateRotation = false;
        m_animator.SetBool(m_animCoverHash, true);
		
		m_coverBlendTimer = 0.0f;
		m_killTimer = killTime;
		m_hideAudioPlayed = false;
		
		StateMethod = State_Hide;
	}
	// The Hide State blends the cover animation while no enemies are in range; when enemies are in range it plays the fear audio and starts the alarm sound
	// Also responsible for the Babe's turn after she comes in contact with a HidingPoint and determining whether or not she gets killed or not based on the killTimer
	void State_Hide()
	{
        m_transform.rotation = Quaternion.Slerp(m_transform.rotation, m_curHidingPoint.hidingPosTransform.rotation, 8.0f * Time.deltaTime);
		
		m_enemyInRange = CheckEnemiesInRange();
		if(m_enemyInRange)
		{
			m_animator.SetBool(m_animScaredHash, true);
			alarmTrigger.StartAlarm();
			m_coverBlendTimer = 0.0f;
			
			if(!m_hideAudioPlayed)
			{
				babeAudio.PlayClip(Player_Babe_Audio.AudioState.Fear);
				m_hideAudioPlayed = true;
			}

			if(m_killTimer <= 0)
			{
				m_hideAudioPlayed = false;
				ExitState_Hide(null);
				Kill();
			}
			m_killTimer -= Time.deltaTime;
		}
		else
		{
			m_killTimer = killTime;
			alarmTrigger.StopAlarm();
			m_animator.SetBool(m_animScaredHash, false);
            m_animator.SetBool(m_animCoverHash, true);
            
            if (m_coverBlendTimer < 1.0f)
            {
                m_coverBlendTimer += Time.deltaTime;
            }
			m_hideAudioPlayed = false;
            
            m_animator.SetFloat(m_animCoverXHash, Mathf.Lerp(0.5f, m_curHidingPoint.coverAnimBlend.x, m_coverBlendTimer));
            m_animator.SetFloat(m_animCoverYHash, Mathf.Lerp(1.0f, m_curHidingPoint.coverAnimBlend.y, m_coverBlendTimer));
		}
	}
	void ExitState_Hide(StateHandle targetState)
	{
		m_animator.SetBool(m_animScaredHash, false);
		alarmTrigger.StopAlarm();
		m_agent.updateRotation = true;
		m_enemyInRange = false;
		
		StateMethod = targetState;
	}

	// ~~~ State and Exit Functions ### END ### ~~~





	// Finds the closest HidingPoint array by determining which distance is shorter
	HidingPoint FindClosestHidingPoint()
	{
		HidingPoint closest = m_availableHidingPoints[0];
		if(m_availableHidingPoints.Count > 1)
		{
			for(int i = 1; i < m_availableHidingPoints.Count; i++)
			{
				if (Vector3.Distance(m_transform.position, m_availableHidingPoints[i].hidingPosTransform.position) < Vector3.Distance(m_transform.position, closest.hidingPosTransform.position))
				{
					closest = m_availableHidingPoints[i];
				}
			}
		}
		return closest;
	}

	// Checks a sphere around the Babe against the Enemy layer mask
	bool CheckEnemiesInRange()
	{
		if(Physics.CheckSphere(m_transform.position, enemyCheckRadius, 1 << m_enemyLayer))
		{
			return true;
		}
		return false;
	}

	// Kill function
	// Activates the Ragdoll in the Babe's pose and focuses on it
	// Also sets the gameState to Cutscene and tells the Level_Manager to issue the GameOver
	void Kill()
	{
		Player_Manager.Instance.gameState = GameState.Cutscene;
		
		m_killed = true;
		ragdoll.transform.position = m_transform.position;
		ragdoll.transform.rotation = m_transform.rotation;
		
		ragdoll.CopyTransformsRecursive(modelMesh, ragdoll.modelMesh, Vector3.zero);
		
		ragdoll.gameObject.SetActive(true);
		ragdoll.enabled = true;

		Level_Manager.Instance.SetFocusTarget(ragdoll.modelRenderer);
		Level_Manager.Instance.KillBabeGameOver();
		gameObject.SetActive(false);
	}

	// If the player scores a headshot, have Babe cheer with that skippy cheer!
	void HandleHeadshotKill()
	{
		m_playCheerAudio = true;
		m_cheerAudioTimer = 0.3f;
	}
}
