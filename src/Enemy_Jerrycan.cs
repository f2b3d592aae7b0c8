/*
 * Spawns explosion and fire prefabs at this object's position whenever an enemy hit lands on one
 * of its jerry can colliders, by listening to the health script's onHit.
 */
using UnityEngine;

public class Enemy_JerryCan : MonoBehaviour
{
	public Enemy_Health healthScript;

	public Collider[] jerryCanColliders;

	public GameObject explosionPrefab;
	public GameObject firePrefab;

	Transform _transform;

	// Use this for initialization
	void Start()
	{
		healthScript.onHit += CheckHit;

		_transform = transform;
	}

	void CheckHit()
	{
		for (int i = 0; i < jerryCanColliders.Length; i++)
		{
			if (healthScript.HitCollider == jerryCanColliders[i])
			{
				Instantiate(explosionPrefab, _transform.position, Quaternion.identity);
				Instantiate(firePrefab, _transform.position, Quaternion.identity);
			}
		}
	}
}
