/*
 * A level-select button that shows one of three looks (locked, unlocked without stars, or a star
 * rating), lights its accuracy and efficiency medals, and starts its level when clicked.
 * GUI_LevelSelect_Menu calls SetStars or SetLocked, then SetMedals, on each button every time it
 * shows. A click on an unlocked button sets the Play state, selects this button's spawn event in
 * Level_Manager, loads the level and hides the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GUI_LevelSelect_Button : MonoBehaviour {

	public Button button;
	public GUI_LevelSelect_Menu levelSelectMenu;
	public int spawnEventID;
	public GameObject lockedButton;
	public GameObject unlockedButton;
	public GameObject[] starsButtons;
	public Image accuracyMedal;
	public Image efficiencyMedal;
	public Text levelIDText;

	/// <summary>
	/// Set only by the three Set methods; while true, OnClick does nothing.
	/// </summary>
	bool _locked; 
    
	void Start () {
	}
	
	public void OnClick() {
		if (!_locked) {
			Player_Manager.Instance.gameState = GameState.Play;
			Level_Manager.Instance.ChangeSpawnEvent (spawnEventID);
			Level_Manager.Instance.OnLoadLevel ();
			levelSelectMenu.HideMenu ();
		}
	}
	
	public void SetLocked () {
		_locked = true;
		foreach (GameObject sb in starsButtons) { 
				sb.SetActive (false);
		}
		levelIDText.enabled = false;
		unlockedButton.SetActive (false);
		lockedButton.SetActive (true);
		// Disabling the Button component stops clicks as well as the _locked check.
		button.enabled = false;
	}
	
	public void SetUnlocked () {
		lockedButton.SetActive (false);
		_locked = false;
		foreach (GameObject sb in starsButtons) { 
				sb.SetActive (false);
		}
		levelIDText.enabled = true;
		unlockedButton.SetActive (true);
		button.enabled = true;
	}	
	public void SetStars (int stars) {
		unlockedButton.SetActive (false);
		lockedButton.SetActive (false);
		_locked = false;
		foreach (GameObject sb in starsButtons) { 
				sb.SetActive (false);
		}
		// A rating below 1 falls back to the plain unlocked look. A rating of 3 activates
		// starsButtons[2], so the array needs at least as many entries as the highest rating
		// passed in.
		if (stars < 1) {
			SetUnlocked ();
			return;
		}
		levelIDText.enabled = true;
		starsButtons[stars - 1].SetActive (true);
		button.enabled = true;
	}	
	
	public void SetMedals () {
		accuracyMedal.enabled = false;
		efficiencyMedal.enabled = false;
		// Both medal lookups use the current scene's build index together with this button's spawn
		// event ID.
		if (Helper_Score.GetAccuracyMedal (SceneManager.GetActiveScene().buildIndex, spawnEventID)) {
			accuracyMedal.enabled = true; 
		}
		if (Helper_Score.GetEfficiencyMedal (SceneManager.GetActiveScene().buildIndex, spawnEventID)) {
				efficiencyMedal.enabled = true;				
		}		
	}
}
