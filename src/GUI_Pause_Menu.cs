/*
 * Pause panel that freezes the game by setting Time.timeScale to 0 when shown and sets it back to
 * 1 when hidden. Showing also sets the Pause state, plays the panel animation, hides the in-game
 * GUI and activates the panel objects. Hiding does not change the game state or the in-game GUI.
 */
using UnityEngine;

public class GUI_Pause_Menu : MonoBehaviour {
		public delegate void EventHendler ();		
		public event EventHendler onShowMenu;
		public event EventHendler onHideMenu;
		
		public GUI_Ingame inGameGUI;
		public GameObject[] pauseMenu;
		public Animation panelPositionAnimator;
		
		// Use this for initialization
		void Start () {
			// Hiding at start leaves the scene unpaused, with time scale 1.
			HideMenu ();
		}
		
		public void ShowMenu () {
				OnShowMenu ();
				Player_Manager.Instance.gameState = GameState.Pause;
				panelPositionAnimator.Play ();
				inGameGUI.HideGUI (false);

				foreach (GameObject pgo in pauseMenu) {
						pgo.SetActive (true);
				}
				Time.timeScale = 0.0f;
		}
		

		public void HideMenu () {
				// Time is restored first, before the hide listeners run.
				Time.timeScale = 1.0f;
				OnHideMenu ();
				panelPositionAnimator.Stop ();
				foreach (GameObject pgo in pauseMenu) {
						pgo.SetActive (false);
				}
		}
		

		
		void OnShowMenu () {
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
