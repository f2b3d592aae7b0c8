/*
 * Button handler that hides the level-select menu and loads the scene with build index
 * mainMenuLevelID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUI_LevelSelect_MainMenu : MonoBehaviour {

	public GUI_LevelSelect_Menu levelSelectMenu;
	public int mainMenuLevelID;
	
	public void OnClick() {
		levelSelectMenu.HideMenu ();
		SceneManager.LoadScene (mainMenuLevelID);
	}
	
}
