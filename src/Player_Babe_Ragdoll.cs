using UnityEngine;

// The babe's ragdoll, posed like her on death; the camera focuses on its renderer.
public class Player_Babe_Ragdoll : Enemy_Ragdoll
{
	public Renderer modelRenderer;

	public void DisableRagdoll()
	{
		gameObject.SetActive(false);
		enabled = false;
	}
}
