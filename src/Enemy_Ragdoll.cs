using UnityEngine;

// Ragdoll that takes over a killed enemy's pose and is pushed by the killing shot.
public class Enemy_Ragdoll : MonoBehaviour
{
	public Transform modelMesh;
	public float hitForce = 30f;

	// Copies the living model's bone pose onto the ragdoll's bones of the same name and sets
	// every ragdoll body moving at the given velocity.
	public void CopyTransformsRecursive(Transform from, Transform to, Vector3 velocity)
	{
		to.localPosition = from.localPosition;
		to.localRotation = from.localRotation;

		Rigidbody body = to.GetComponent<Rigidbody>();

		if (body != null)
		{
			body.velocity = velocity;
		}

		for (int i = 0; i < from.childCount; i++)
		{
			Transform fromChild = from.GetChild(i);

			for (int j = 0; j < to.childCount; j++)
			{
				Transform toChild = to.GetChild(j);

				if (toChild.name == fromChild.name)
				{
					CopyTransformsRecursive(fromChild, toChild, velocity);
					break;
				}
			}
		}
	}

	// Pushes the ragdoll body nearest to the hit point along the shot direction.
	public virtual void SetForceAtPos(Vector3 point, Vector3 direction)
	{
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
		Rigidbody nearest = null;
		float nearestDistance = Mathf.Infinity;

		for (int i = 0; i < bodies.Length; i++)
		{
			float distance = Vector3.Distance(bodies[i].transform.position, point);

			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearest = bodies[i];
			}
		}

		if (nearest != null)
		{
			nearest.AddForce(direction * hitForce);
		}
	}
}
