using UnityEngine;

public class MainMenu_Menu : MonoBehaviour {

	// Parents that need to be disabled/enabled
	public GameObject[]		menuParents;

	// Init
	void Start () {
		ShowMenu();
	}

	// Hide menu
	public void HideMenu(){
		foreach(GameObject go in menuParents){
			go.SetActive(false);
		}
	}

	// Show menu
	public void ShowMenu(){
		foreach(GameObject go in menuParents){
			go.SetActive(true);
		}
	}
}
