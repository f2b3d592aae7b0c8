using UnityEngine;

public class MainMenu_MoreGamesButton : MonoBehaviour {

	// Parent GUI element
	public GameObject				guiParent;

	// Main menu script
	public MainMenu_Menu			mainMenu;

	// Position tween
	public Animation				positionTween;

	// Back button
	public MainMenu_MoreGames_BackButton		backButton;

	// Init
	void Start () {
		guiParent.SetActive(false);
		backButton.gameObject.SetActive(false);
	}
	
	// Button press. Slide into view and hide main menu
	public void OnClick(){
		mainMenu.HideMenu();
		guiParent.SetActive(true);
		positionTween.Play();
		backButton.gameObject.SetActive(true);
	}
}
