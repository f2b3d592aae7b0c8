/*
 * Game-over menu that hides itself in Start and reports each show and hide to onShowMenu and
 * onHideMenu listeners before acting. ShowMenu sets the game state to GameOver, shows the fade
 * plane, plays the panel animation and activates every menu object; HideMenu stops the animation
 * and deactivates them but leaves the fade plane alone.
 */
using UnityEngine;

public class GUI_GameOver_Menu : MonoBehaviour
{
	public delegate void EventHendler();
	public event EventHendler onShowMenu;
	public event EventHendler onHideMenu;

	public GameObject[] gameOverMenu;
	public Animation panelPositionAnimator;

	void Start()
	{
		HideMenu();
	}

	public void ShowMenu()
	{
		OnShowMenu();

		Player_Manager.Instance.gameState = GameState.GameOver;
		GUI_FadePlane.Instance.ShowGUI();
		panelPositionAnimator.Play();

		for (int i = 0; i < gameOverMenu.Length; i++)
		{
			gameOverMenu[i].SetActive(true);
		}
	}

	public void HideMenu()
	{
		OnHideMenu();
		panelPositionAnimator.Stop();

		for (int i = 0; i < gameOverMenu.Length; i++)
		{
			gameOverMenu[i].SetActive(false);
		}
	}

	void OnShowMenu()
	{
		if (onShowMenu != null)
		{
			onShowMenu();
		}
	}

	void OnHideMenu()
	{
		if (onHideMenu != null)
		{
			onHideMenu();
		}
	}
}
