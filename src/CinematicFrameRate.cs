/*
 * Sets a 60 frames-per-second target as soon as the object awakes.
 */
using UnityEngine;

public class CinematicFrameRate : MonoBehaviour {

	private void Awake()
	{
		Application.targetFrameRate = 60;
	}
}
