/*
 * Drives the tutorial scene: it shows the instructions and starts spawn event 0 on click. After
 * all enemies die, it shows the end panel and, after endDelay, a button that saves the tutorial
 * flag and a default loadout and loads scene menuLoaderID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial_Level_Manager : MonoBehaviour
{
	public GameObject instructionGUIAnchor;
	public GameObject endGUIAnchor;
	public float endDelay = 1f;
	public GameObject loadMenuButton;
	public GUI_LevelSelect_Menu levelSelectMenu;
	public GUI_Ingame inGameGUI;
	public int menuLoaderID;
	bool _levelStarted, _tutorialDone, _levelLoading;
	float _timer;

	System.Collections.IEnumerator Start ()
	{
		// Waiting one frame lets the other scene objects' Start methods run before the menus are
		// set up and the event is hooked.
		yield return null;
		levelSelectMenu.HideMenu ();
		instructionGUIAnchor.SetActive (true);
		endGUIAnchor.SetActive (false);
		Level_Manager.Instance.onAllEnemiesKilled += SetDone;
	}

	void Update ()
	{
		if (_levelLoading)
			return;

		if (_tutorialDone) {
			_timer -= Time.deltaTime;

			if (_timer <= 0)
				loadMenuButton.SetActive (true);
		}
	}

	void LoadMenu(){
		ChangeLevel ();
	}

	void ChangeLevel()
	{
		PlayerPrefs.SetInt ("equiped_weapon_id", 0);
		PlayerPrefs.SetInt ("unlocked_weapon_id0", 1);
		PlayerPrefs.SetInt ("equiped_outfit_id", 0);
		PlayerPrefs.SetInt ("tutorial_done",1);
		PlayerPrefs.Save ();
		SceneManager.LoadScene (menuLoaderID);
	}

	public void OnStartLevelClick ()
	{
		// Guarded so that repeat clicks start the wave only once.
		if (!_levelStarted) {
			instructionGUIAnchor.SetActive (false);
			Level_Manager.Instance.ChangeSpawnEvent (0);
			Level_Manager.Instance.OnLoadLevel ();
			Player_Manager.Instance.gameState = GameState.Play;
			Level_Manager.Instance.activeSpawnEvent.OnLevelLoaded ();
			inGameGUI.OnLevelLoaded ();
			inGameGUI.ShowGUI ();
			HUD_LevelName.Instance.HideGUI ();
			_levelStarted = true;
		}
	}

	public void OnLoadMenuClick ()
	{
		if (_tutorialDone && _timer <= 0) {
			// Setting _levelLoading stops Update from touching the button during the scene change.
			_levelLoading = true;
			LoadMenu ();
		}
	}

	void SetDone ()
	{
		_timer = endDelay;
		endGUIAnchor.SetActive (true);
		loadMenuButton.SetActive (false);
		GUI_FadePlane.Instance.ShowGUI ();
		_tutorialDone = true;
	}
}
