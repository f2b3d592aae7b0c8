using UnityEngine;

// One tracked touch for GUI_TouchController: where it last was and how far it has swiped.
public class TouchInfo
{
	public Vector2 beganPos;
	public Vector2 swipeVector;
	public float totalSwipeDistance;

	public TouchInfo(Vector2 position)
	{
		beganPos = position;
	}
}
