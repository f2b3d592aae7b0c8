/*
 * Tracks an enemy's health and turns projectile hits into damage, score and bullet-time values,
 * choosing head or body by which collider was struck. A hit records the shot's score, adjusts
 * health and then raises onHit, so listeners read HitProjectile, HitCollider and CurScore for the
 * current shot. When health reaches zero, Kill swaps in a ragdoll posed like the model, awards
 * combo-scaled score, disables the enemy and raises onDeath. Respawn resets health and score and
 * raises onRespawn. The onHeadshotKill event is static and is raised by every instance.
 */
using UnityEngine;

public class Enemy_Health : MonoBehaviour
{

	public Collider headCollider;
	public Collider[] bodyCollider;
	public Enemy_Ragdoll normalRagdoll;
	public Enemy_Ragdoll_Exploding explosiveRagdoll;
	public Transform modelMesh;
	Enemy_Controller _controller;
	protected int _curHealth;
	protected int _curScore;
	protected float _curBulletTime;
	NavMeshAgent m_agent;
	protected IProjectile _hitProjectile;
	protected Collider _hitCollider;
	protected Enemy_Ragdoll m_curRagdoll;
	float m_timescaleLerpTimer;
	bool m_lerpTimescale;
	public float bodyshotBulletTime = 1;
	public float headshotBulletTime = 3;
	public int headshotScore = 100;
	public int bodyshotScore = 10;
	public int comboBonus = 1;
	public float headshotModifier = 2;
	public int maxHealth = 100;

	public delegate void EventHandler();

	public event EventHandler onHit;
	public event EventHandler onDeath;
	public static event EventHandler onHeadshotKill;
	public event EventHandler onRespawn;

	public int CurHealth
	{
		get { return _curHealth; }
	}

	public IProjectile HitProjectile
	{
		get { return _hitProjectile; }
	}

	public int CurScore
	{
		get { return _curScore; }
	}

	public Collider HitCollider
	{
		get { return _hitCollider; }
	}

	public Enemy_Controller Controller
	{
		get { return _controller; }
	}

	public virtual void Awake()
	{
        if (!_controller)
		{
			_controller = GetComponent<Enemy_Controller>();
		}

		m_agent = GetComponent<NavMeshAgent>();
	}

	public virtual void Start()
	{
		Enemy_Manager.Instance.healthScripts.Add(this);

		_curHealth = maxHealth;
		_curScore = 0;
	}

	/// <summary>
	/// A collider that is neither the head nor in bodyCollider changes no health and keeps the
	/// previous score, but still counts as a hit and raises onHit.
	/// </summary>
	public virtual void SetHit(IProjectile hitProjectile, int baseDamage, Collider hit, float distance)
	{
		_hitProjectile = hitProjectile;
		_hitCollider = hit;

		Player_Manager.Instance.ShotsHit++;

		if (hit == headCollider)
		{
			_curScore = headshotScore;
			_curBulletTime = headshotBulletTime;

			// Example: base damage 40 with modifier 2 gives (int)(-80) = -80; the cast truncates
			// fractional products toward zero.
			AdjustCurrentHealth((int)(-baseDamage * headshotModifier));

			if (_hitProjectile != null && HUD_HeadshotHitmarker.Instance != null)
			{
				HUD_HeadshotHitmarker.Instance.ShowHitmarker(_hitProjectile.HitPoint);
			}
		}
		else if (BodyColliderHit(hit))
		{
			_curScore = bodyshotScore;
			_curBulletTime = bodyshotBulletTime;
			AdjustCurrentHealth(-baseDamage);
		}

		OnHit();
	}

	public bool BodyColliderHit(Collider hitCollider)
	{
		for (int i = 0; i < bodyCollider.Length; i++)
		{
			if (hitCollider == bodyCollider[i])
			{
				return true;
			}
		}

		return false;
	}

	public void AdjustCurrentHealth(int amount)
	{
		_curHealth += amount;

		// Death needs a negative change that leaves health at or below zero: 30 health and -50
		// gives -20, which is clamped to 0 and kills; healing past maxHealth is clamped below.
		if (_curHealth <= 0 && amount < 0)
		{
			_curHealth = 0;
			Kill(_curScore);
		}

		if (_curHealth > maxHealth)
		{
			_curHealth = maxHealth;
		}
	}

	void Kill(int score)
	{
		// The ragdoll is chosen once, by the weapon active at the first kill, and reused on later
		// kills.
		if (m_curRagdoll == null)
		{
			if (Player_Manager.Instance.activeWeapon is Player_Weapon_ETX50)
			{
				m_curRagdoll = explosiveRagdoll;
			}
			else
			{
				m_curRagdoll = normalRagdoll;
			}
		}

		m_curRagdoll.transform.position = transform.position;
		m_curRagdoll.transform.rotation = transform.rotation;

		m_curRagdoll.CopyTransformsRecursive(modelMesh, m_curRagdoll.modelMesh, m_agent.velocity);

		m_curRagdoll.gameObject.SetActive(true);
		m_curRagdoll.enabled = true;

		if (_hitProjectile != null)
		{
			m_curRagdoll.SetForceAtPos(_hitProjectile.HitPoint, _hitProjectile.Direction);
		}

		if (_curScore == headshotScore)
		{
			OnHeadshotKill();
			Player_Manager.Instance.Headshots++;
		}

		gameObject.SetActive(false);

		// Score is scaled by the combo before the combo grows, so a 100-point headshot at combo 3
		// adds 300.
		score *= Player_ComboController.Instance.CurCombo;
		Level_Manager.Instance.AddScore(score);

		Player_ComboController.Instance.AddCombo(comboBonus);

		Player_Manager.Instance.EnemiesKilled++;

		OnDeath();
	}

	public void Respawn()
	{
		_curHealth = maxHealth;
		_curScore = 0;

		_controller.MovementScript.SetSpeed(_controller.MovementScript.moveSpeed);

		OnRespawn();
	}

	protected void OnHit()
	{
		if (onHit != null)
		{
			onHit();
		}
	}

	void OnDeath()
	{
		if (onDeath != null)
		{
			onDeath();
		}
	}

	void OnHeadshotKill()
	{
		if (onHeadshotKill != null)
		{
			onHeadshotKill();
		}
	}

	void OnRespawn()
	{
		if (onRespawn != null)
		{
			onRespawn();
		}
	}
}
