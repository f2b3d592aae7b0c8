using UnityEngine;

// Big zombie ragdoll: loses its head on a headshot kill, and has it back when next used.
public class Enemy_Ragdoll_BigZombie : Enemy_Ragdoll
{
	public Transform headTransform;

	void OnEnable()
	{
		headTransform.localScale = Vector3.one;
	}

	public void OnHeadShot()
	{
		headTransform.localScale = Vector3.one * 0.02f;
	}
}
