/*
 * Plays a one-shot explosion once, at the position the object has in Start. Start records that
 * position and the enemy colliders inside the radius at that moment, varies the pitch of any
 * AudioSource and starts Explode. Explode damages the recorded enemies, waits one frame, pushes
 * the rigidbodies in ragdollLayers, and then destroys the object after explosionTime.
 */
using UnityEngine;
using System.Collections;

public class Level_ExplosionSimple : MonoBehaviour 
{
	public LayerMask explosionLayers;
	public LayerMask ragdollLayers;
	
	public float explosionRadius = 5.0f;
	public float explosionPower = 10.0f;
	public float explosionDamage = 200.0f;
	public float explosionTime = 1.0f;

	Collider[] _colliders;
	Vector3 _explosionPosition;
	Transform _myTransform;
	float _explosionTimer;
	
	void Awake()
	{
		_myTransform = transform;
	}
	
	void Start () 
	{
		_explosionTimer = explosionTime;
		
		_explosionPosition = _myTransform.position;
		
		// The damage list is taken once, here, and not refreshed in Explode, so only enemies
		// inside the radius when Start runs can be damaged.
		_colliders = Physics.OverlapSphere(_explosionPosition, (explosionRadius), explosionLayers);
		
	
		if (GetComponent<AudioSource>())
		{
			// The random offset adds to the pitch already set on the source, between -0.2 and
			// +0.2.
			GetComponent<AudioSource>().pitch += Random.Range(-0.2f, 0.2f);
			GetComponent<AudioSource>().Play();
		}
		
		StartCoroutine(Explode());
	}
	
	void OnDestroy()
	{
	}
	
	void Update () 
	{
		_explosionTimer -= Time.deltaTime;
		
	}
	
	IEnumerator Explode()
	{
		for (int i = 0; i < _colliders.Length; i++)
		{
			if (!_colliders[i].gameObject.activeSelf)
			{
				continue;	
			}
			
			Vector3 closestPoint = _colliders[i].GetComponent<Collider>().ClosestPointOnBounds(_explosionPosition);
			float distance = Vector3.Distance(closestPoint, _explosionPosition);
			// Damage falls off in a straight line with the distance to the bounds. With radius 5
			// and a distance of 2, the result is 1 - 0.4 = 0.6, so 120 of the default 200. Unlike
			// the projectile explosion, SetHit receives 0 for the distance.
			float hitPoints = 1.0f - Mathf.Clamp01(distance / (explosionRadius));
			
			hitPoints *= explosionDamage;

            for (int j = 0; j < Enemy_Manager.Instance.healthScripts.Count; j++)
            {
                if (Enemy_Manager.Instance.healthScripts[j].bodyCollider[0] == _colliders[i])
                {
                    Enemy_Manager.Instance.healthScripts[j].SetHit(null, (int)hitPoints, Enemy_Manager.Instance.healthScripts[j].headCollider, 0.0f);
                }
            }
		}
		
		yield return null;
		
		_colliders = Physics.OverlapSphere(_explosionPosition, (explosionRadius), ragdollLayers);
		
		for (int i = 0; i < _colliders.Length; i++)
		{
			if (!_colliders[i].gameObject.activeInHierarchy)
			{
				continue;	
			}
			
			if (_colliders[i] != null && _colliders[i].GetComponent<Rigidbody>())
			{
				// The force varies between 70% and 130% of explosionPower, with a random upward
				// lift from 0 to 2.
				_colliders[i].GetComponent<Rigidbody>().AddExplosionForce(Random.Range(explosionPower * 0.7f, explosionPower * 1.3f), _explosionPosition, (explosionRadius), Random.Range(0.0f, 2.0f));
			}
		}
		
		// Destruction is delayed by explosionTime, which lets the sound and effects play out.
		Destroy(gameObject, explosionTime);
	}
}
