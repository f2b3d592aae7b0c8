/*
 * Button handler that hides the pause menu, which resets the time scale to 1, then loads the scene
 * with build index mainMenuLevelID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUI_Pause_MainMenu : MonoBehaviour {

	public GUI_Pause_Menu pauseMenu;
	public int mainMenuLevelID;
	
	public void OnClick() {
		pauseMenu.HideMenu ();
		SceneManager.LoadScene (mainMenuLevelID);
	}
}
