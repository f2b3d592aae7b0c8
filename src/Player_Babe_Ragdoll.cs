using UnityEngine;

// The babe's ragdoll, posed like her on death; the camera focuses on its renderer.
public class Player_Babe_Ragdoll : Enemy_Ragdoll
{
	public Renderer modelRenderer;

	// Shown for the first time when the babe is caught: it leaves her hierarchy, so hiding her
	// doesn't hide it.
	void Awake()
	{
		transform.parent = null;
	}

	public void DisableRagdoll()
	{
		gameObject.SetActive(false);
		enabled = false;
	}
}
