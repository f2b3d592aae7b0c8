using UnityEngine;

// Turns the camera onto the babe when pressed during play; aim input waits while it turns.
public class GUI_FocusButton : MonoBehaviour
{
	public float lookSpeed = 5f;
	public Renderer focusTargetRenderer;
	public Player_Targeting targeting;

	public bool InFocus { get; private set; }

	public void OnClick()
	{
		if (Player_Manager.Instance.gameState == GameState.Play)
		{
			InFocus = true;
		}
	}

	void Update()
	{
		if (!InFocus)
		{
			return;
		}

		// Play has ended (wave over, babe caught): stop turning the camera.
		if (Player_Manager.Instance.gameState != GameState.Play)
		{
			InFocus = false;
			return;
		}

		if (targeting.CameraLookAt(focusTargetRenderer.bounds.center, lookSpeed))
		{
			InFocus = false;
		}
	}
}
