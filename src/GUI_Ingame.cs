/*
 * Switches the in-game HUD objects and the scope image on and off. ShowGUI also sets the game
 * state to Play and raises onEnableGUI last, so listeners find the HUD already up; HideGUI(false)
 * hides the HUD but keeps the scope showing.
 */
using UnityEngine;
using UnityEngine.UI;

// The in-game HUD: shows it when play starts, hides it (with or without the scope) otherwise.
public class GUI_Ingame : MonoBehaviour
{
	public delegate void EventHandler();
	public event EventHandler onEnableGUI;

	public GameObject[] ingameGUI;
	public Image scopeTexture;

	public void ShowGUI()
	{
		Player_Manager.Instance.gameState = GameState.Play;

		for (int i = 0; i < ingameGUI.Length; i++)
		{
			ingameGUI[i].SetActive(true);
		}

		if (scopeTexture != null)
		{
			scopeTexture.enabled = true;
		}

		OnEnableGUI();
	}

	public void HideGUI()
	{
		HideGUI(true);
	}

	public void HideGUI(bool hideScope)
	{
		for (int i = 0; i < ingameGUI.Length; i++)
		{
			ingameGUI[i].SetActive(false);
		}

		if (hideScope && scopeTexture != null)
		{
			scopeTexture.enabled = false;
		}
	}

	/// <summary>
	/// Turns the scope back on for a new level without showing the rest of the HUD.
	/// </summary>
	public void OnLevelLoaded()
	{
		if (scopeTexture != null)
		{
			scopeTexture.enabled = true;
		}
	}

	void OnEnableGUI()
	{
		if (onEnableGUI != null)
		{
			onEnableGUI();
		}
	}
}
