/*
 * Runs an area-damage explosion each time this object is enabled, which lets the same instance be
 * shown, disabled and shown again. OnEnable restarts the particles and a pitch-varied sound,
 * starts the Explode coroutine and schedules the object to switch itself off after disableTime.
 * Explode works in two passes a frame apart. The first damages enemies by how close they are, and
 * the second pushes nearby rigidbodies.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class Level_BiseProjectileExplosion : MonoBehaviour 
{
	public float disableTime = 0.5f;
	public float radius = 3.0f;
	public int maxDamage = 300;
	public float explosionPower = 50.0f;
	
	/// <summary>
	/// Every entry is played on enable, so none may be null.
	/// </summary>
	public ParticleSystem[] particles;
	public LayerMask enemyLayers;
	public LayerMask ragdollLayers;
	
	Collider[] _colliders;
	Transform m_transform;
	AudioSource m_audio;
	
	void Awake()
	{
		m_transform = transform;
		m_audio = GetComponent<AudioSource>();
	}
	
	void OnEnable()
	{
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].Play();
		}
		
		StartCoroutine(Explode());
		m_audio.pitch = Random.Range(0.95f, 1.05f);
		m_audio.Play();
		
		// The check stops a second pending disable from stacking up if the object is enabled again
		// before the first one fires.
		if (!IsInvoking("DisableExplosion"))
		{
			Invoke("DisableExplosion", disableTime);	
		}
	}
	
	/// <summary>
	/// Disabling the object in DisableExplosion stops this coroutine if it is still waiting.
	/// </summary>
	IEnumerator Explode()
	{
		_colliders = Physics.OverlapSphere(m_transform.position, radius, enemyLayers);
		
		for (int i = 0; i < _colliders.Length; i++)
		{
			if (!_colliders[i].gameObject.activeSelf)
			{
				continue;	
			}
			
			Vector3 closestPoint = _colliders[i].ClosestPointOnBounds(m_transform.position);
			float distance = Vector3.Distance(closestPoint, m_transform.position);
			// Damage falls off in a straight line from the nearest point on the collider's bounds.
			// With radius 3 and a distance of 1.5, hitPoints is 1 - 0.5 = 0.5, so the enemy takes
			// 150 of the default 300. At or beyond the radius the value clamps to 0.
			float hitPoints = 1.0f - Mathf.Clamp01(distance / radius);
			
			hitPoints *= maxDamage;

            // An overlap only counts as an enemy hit if it is the first body collider of a
            // registered health script. The hit is passed in as the head collider, along with the
            // distance.
            for (int j = 0; j < Enemy_Manager.Instance.healthScripts.Count; j++)
            {
                if (Enemy_Manager.Instance.healthScripts[j].bodyCollider[0] == _colliders[i])
                {
                    Enemy_Manager.Instance.healthScripts[j].SetHit(null, (int)hitPoints, Enemy_Manager.Instance.healthScripts[j].headCollider, distance);
                }
            }
		}
		
		// The force pass runs a frame after the damage pass and makes its own overlap query
		// against ragdollLayers.
		yield return null;
		
		_colliders = Physics.OverlapSphere(m_transform.position, radius, ragdollLayers);
		
		for (int i = 0; i < _colliders.Length; i++)
		{
			if (!_colliders[i].gameObject.activeInHierarchy)
			{
				continue;	
			}
			
			if (_colliders[i] != null && _colliders[i].GetComponent<Rigidbody>())
			{
				// The force varies between 70% and 130% of explosionPower, and the upward lift
				// varies between 0 and 2.
				_colliders[i].GetComponent<Rigidbody>().AddExplosionForce(Random.Range(explosionPower * 0.7f, explosionPower * 1.3f), m_transform.position, radius, Random.Range(0.0f, 2.0f));
			}
		}
	}

	
	void DisableExplosion()
	{
		this.gameObject.SetActive(false);
	}
	
}
