/*
 * Flies a reusable bullet and resolves what it hits. OnFire launches it and arms a lifetime timer.
 * Update linecasts from the last position to the current one and, when an explosion prefab is set,
 * also tests enemies inside a sphere. FixedUpdate slows the bullet and pulls it down once it has
 * gone far enough. Every path ends in DestroyProjectile, which only deactivates the object so it
 * can be fired again.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(Renderer))]
public class Player_Projectile_Bise : MonoBehaviour, IProjectile 
{
	// Public vars
	public	float 				speed 						= 25;
	public	float 				lifetime					= 1;
	public 	float 				setVisibleDistance 			= 12f;
	public 	float 				startDropDistance 			= 10f;
	public 	float 				speedDrop 					= 1f;
	public  float 				verticalDrop				= 1f;
	public	int					baseDamage	  				= 80;
	public 	float 				radius 						= 3f;
	
	public	Player_Weapon_Tracer		tracer;
	
	public 	ParticleSystem[] 			enemyHitParticles;
	public 	ParticleSystem[] 			enemyHeadHitParticles;
	public	MaterialHitParticles[]		hitParticles;
	public 	GameObject					explosionPrefab;
	
	public 	string 						enemyColliderTag			= "Enemy";
	
	public 	LayerMask 					obstacleLayers;
	public	LayerMask					enemyLayers;
	
	Collider[]	_enemies;
	
	Vector3 	_lastPosition;
	Vector3 	_startPosition;
	
	/// <summary>
	/// Recomputed each Update, then read by FixedUpdate to start the drop and passed to SetHit as
	/// the range of the shot.
	/// </summary>
	float 		_distanceFromStart;
	float		_speedDropTimer;
	
	RaycastHit	_hit;
	
	Renderer 	m_renderer;
	Rigidbody 	m_rigidbody;
	GameObject	m_explosion;
	
	public Vector3 HitPoint
	{
		get{return _hit.point;}
	}
	
	public Vector3 Direction
	{
		get{return m_rigidbody.velocity.normalized;}
	}
	
	void Awake () 
	{
		_lastPosition 	= transform.position;
		m_renderer 		= GetComponent<Renderer>();
		m_rigidbody 	= GetComponent<Rigidbody>();
		
		if (explosionPrefab != null)
		{
			m_explosion = Instantiate (explosionPrefab, transform.position, Quaternion.identity) as GameObject;
			m_explosion.SetActive(false);
		}
	}
	
	
	void Update () 
	{
		if(gameObject.activeInHierarchy)
		{
			
			
			_distanceFromStart		= Vector3.Distance (_startPosition, transform.position);
			
			if (_distanceFromStart > setVisibleDistance)
			{
				// Trail on to make the stripe
				m_renderer.enabled = true;
			}
			
			// Draw tracer effect from last position to current fake position
			tracer.SetTarget(_lastPosition);
			
			// Check if hit enemy or head
			if (Physics.Linecast(_lastPosition, transform.position, out _hit, enemyLayers | obstacleLayers))
			{
				Debug.Log("Bullit hit: "+_hit.collider.name);
				CheckHit(_hit.collider);
			}
			else
			{
				// With no hit, the point follows the bullet, so HitPoint and the
				// ClosestPointOnBounds lookups from the sphere test use the current position.
				_hit.point = transform.position;
			}
			
			if (explosionPrefab != null)
			{
				_enemies = Physics.OverlapSphere(transform.position, radius, enemyLayers);
				
				if (_enemies.Length > 0)
				{
					// The activeSelf test ends the loop once a hit has deactivated the bullet, so
					// at most one enemy from the sphere is struck.
					for (int i = 0; i < _enemies.Length && gameObject.activeSelf; i++)
					{
						CheckHitEnemies(_enemies[i]);
					}
				}
			}
				
			_lastPosition = transform.position;
		}
	}
	
	void FixedUpdate()
	{
		if(gameObject.activeInHierarchy)
		{
			if (_distanceFromStart > startDropDistance)
			{
				
				if (_speedDropTimer >= 0.1f)
				{
					// Applied once every 0.1 s: a fixed backward push plus a downward push that
					// grows as forward speed falls. For example, speed 25 and a forward velocity
					// of 20 give a vertical factor of 1 - 20/25 = 0.2.
					m_rigidbody.AddForce(-transform.forward * speedDrop 
									  + -transform.up * verticalDrop * (1 - Mathf.Abs(Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward)) / speed));
					_speedDropTimer = 0;
				}
				
				_speedDropTimer += Time.deltaTime;
			}
			
			// A bullet slowed below 5 units per second along its forward axis is retired.
			if (Mathf.Abs(Vector3.Dot(m_rigidbody.velocity, transform.forward)) < 5f)
			{
				DestroyProjectile();
			}
		}
	}
	
		private void CheckHit (Collider other)
	{
		// Enemy-tagged colliders go on to the health-script match. Anything else counts as map and
		// always ends the bullet, with particles and sound only for materials listed in
		// hitParticles.
		if (other.CompareTag(enemyColliderTag))
		{
			CheckHitEnemies(_hit.collider);
		}
		else // Hit map
		{
			for(int i = 0; i < hitParticles.Length; i++)
			{
				if (other.sharedMaterial == hitParticles[i].mat)
				{
					hitParticles[i].particles.transform.LookAt(Player_Camera.Instance.transform);
					hitParticles[i].particles.transform.position 	= _hit.point;
					hitParticles[i].particles.Play();
					Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(hitParticles[i].audioType);
				}
			}
			
			DestroyProjectile();
		}
	}
	
	public void OnFire()
	{
		tracer.StartDrawTracer(transform.position);
		
		m_rigidbody.velocity 			= transform.forward * speed; 
		
		Invoke("DestroyProjectile", lifetime);
		
		_startPosition 					= transform.position;
		_lastPosition 					= _startPosition;
		
		m_renderer.enabled 				= false;
		
		_speedDropTimer 				= 0;
		_distanceFromStart 				= 0;
	}
	
	void DestroyProjectile()
	{
		// Cancelling the pending lifetime call keeps an old timer from disabling the bullet after
		// it is fired again.
		if (IsInvoking("DestroyProjectile"))
		{
			CancelInvoke("DestroyProjectile");
		}
		
		// Clean up for reusage
		tracer.StartFade			();
		gameObject.SetActive		(false);
	}
	
	void OnDrawGizmos()
	{
		if (m_renderer != null && m_renderer.enabled)
		{
			Gizmos.DrawWireSphere(transform.position, 3f); 
		}
	}
	
	void CheckHitEnemies (Collider other)
	{
		bool enemyHit = false;
		
		// For each health script, the head collider is tested before the body. The first script
		// that owns the collider takes baseDamage and the bullet is retired; a collider no script
		// owns leaves it flying.
		for (int i = 0; i < Enemy_Manager.Instance.healthScripts.Count; i++)
		{
			if (other == Enemy_Manager.Instance.healthScripts[i].headCollider)
			{
				for (int j = 0; j < enemyHeadHitParticles.Length; j++)
				{
					enemyHeadHitParticles[j].transform.position 	= other.ClosestPointOnBounds(_hit.point);
					enemyHeadHitParticles[j].Play();
					Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(Audio_HitSurfaceType.EnemyHead);
				}
				enemyHit = true;
			}
		else if (Enemy_Manager.Instance.healthScripts[i].BodyColliderHit(other))
			{
				for (int j = 0; j < enemyHitParticles.Length; j++)
				{
					enemyHitParticles[j].transform.position 		= other.ClosestPointOnBounds(_hit.point);
					enemyHitParticles[j].Play();
					Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(Audio_HitSurfaceType.Enemy);
				}
				enemyHit = true;
			}
			
			if (enemyHit)
			{
				Enemy_Manager.Instance.healthScripts[i].SetHit(this, baseDamage, other, _distanceFromStart);
				DestroyProjectile();
				break;
			}
		}
	}
	
}
