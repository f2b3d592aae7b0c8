/*
 * Button handler that hides the win menu and loads the scene with build index mainMenuLevelID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUI_Win_MainMenu : MonoBehaviour {

	public GUI_Win_Menu winMenu;
	public int mainMenuLevelID;
	
	public void OnClick() {
		winMenu.HideMenu ();
		SceneManager.LoadScene (mainMenuLevelID);
	}
}
