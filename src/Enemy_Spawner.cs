using UnityEngine;

// A spawn point: one enemy at a time, sent either to a fence or straight at the babe.
public class Enemy_Spawner : MonoBehaviour
{
	public enum MoveTargetType { Fence, Babe }

	public MoveTargetType moveTargetType;
	public Transform moveTarget;

	public bool Occupied { get; set; }
}
