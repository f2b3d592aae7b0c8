/*
 * Holds a settable Occupied flag on a spot at the fence. Its lifecycle methods are empty.
 */
using UnityEngine;



public class Level_Fence_AttackPosition : MonoBehaviour 
{
	public bool Occupied { get; set; }

	void Awake() 
    {
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void OnDestroy() { }
	
	void Start () { }
	
	void Update() { }
}
