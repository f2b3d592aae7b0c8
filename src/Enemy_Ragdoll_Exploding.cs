using UnityEngine;

// Ragdoll for explosive kills: every body is thrown outwards from the hit point.
public class Enemy_Ragdoll_Exploding : Enemy_Ragdoll
{
	public float explosionForce = 500f;
	public float explosionRadius = 5f;
	public float upwardsModifier = 1f;

	public override void SetForceAtPos(Vector3 point, Vector3 direction)
	{
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();

		for (int i = 0; i < bodies.Length; i++)
		{
			bodies[i].AddExplosionForce(explosionForce, point, explosionRadius, upwardsModifier);
		}
	}
}
