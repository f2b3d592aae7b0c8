using UnityEngine;

public class MainMenu_MoreGames_AppstoreButton : MonoBehaviour {

	// URL link for the store
	public string					url = "www.google.com";

	void Start () {
	}

	// Open url
	public void OnClick(){
		Application.OpenURL(url);
	}
}
