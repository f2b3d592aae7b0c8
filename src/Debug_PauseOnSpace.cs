/*
 * This component is empty, with no fields or behaviour.
 */
using UnityEngine;

public class Debug_PauseOnSpace : MonoBehaviour {
	
}
