/*
 * Level-select panel that, when shown, puts the game into the GameOver state, plays its panel
 * animation, fades in the GUI and refreshes every level button from saved progress. Subscribers to
 * onShowMenu and onHideMenu are notified before the other steps run. Hiding fades out, stops the
 * animation and deactivates the panel objects.
 */
using UnityEngine;

public class GUI_LevelSelect_Menu : MonoBehaviour {
	public delegate void EventHendler ();		
	public event EventHendler onShowMenu;
	public event EventHendler onHideMenu;
	
	public GUI_LevelSelect_Button[] buttons;	
	public GameObject[] levelSelectMenu;
	public Animation panelPositionAnimator;
		
	// Use this for initialization
	void Start () {
		// The menu opens at start unless a Level_LoadScreen exists; if one exists with autoDestroy
		// false the menu is hidden, and otherwise it is left untouched.
		Level_LoadScreen lls = FindObjectOfType (typeof(Level_LoadScreen)) as Level_LoadScreen;
		if (lls == null) {
				ShowMenu ();
		} else {
				if (!lls.autoDestroy) {
						HideMenu ();	
				}
				
		}
	}
	
	public void ShowMenu () {
				OnShowMenu ();
				Player_Manager.Instance.gameState = GameState.GameOver;
				panelPositionAnimator.Play ();
				GUI_FadePlane.Instance.ShowGUI ();
				foreach (GameObject lgo in levelSelectMenu) {
						lgo.SetActive (true);
				}
				for(int i = 0; i < buttons.Length; i++) {
					// The comparison is inclusive: with UnlockedSpawnEventID 3, a button with ID 3
					// shows its stars and ID 4 is locked. Medals are refreshed for locked buttons
					// too.
					if (buttons[i].spawnEventID <= Level_Manager.Instance.UnlockedSpawnEventID) {
						buttons[i].SetStars (Helper_Score.GetStars (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, buttons[i].spawnEventID));
					} else {
						buttons[i].SetLocked ();
					}
					buttons[i].SetMedals ();
				}
	}
	

	public void HideMenu () {
		OnHideMenu ();
		GUI_FadePlane.Instance.HideGUI ();
		panelPositionAnimator.Stop ();
		foreach (GameObject lgo in levelSelectMenu) {
			lgo.SetActive (false);
		}
	}
	

	

	
	void OnShowMenu () {
		// An event with no subscribers is null, so it is checked before invoking.
		if (onShowMenu != null) {
				onShowMenu ();	
		}
	}
	
	void OnHideMenu () {
		if (onHideMenu != null) {
			onHideMenu ();	
		}
	}
}
