/*
 * Closes the more-games GUI, reshows the main menu, then deactivates this back button's own
 * object.
 */
using UnityEngine;

public class MainMenu_MoreGames_BackButton : MonoBehaviour {
	public MainMenu_Menu mainMenu;
	public MainMenu_MoreGamesButton moreGames;
	void Start () {
	}

	public void OnClick() {
		moreGames.guiParent.SetActive(false);
		mainMenu.ShowMenu();
		gameObject.SetActive(false);
	}
}
