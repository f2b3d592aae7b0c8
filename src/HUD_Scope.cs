/*
 * Singleton that swaps the scope sprite, hands the image to the in-game GUI and keeps it hidden
 * until Level_Manager raises onLevelLoaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD_Scope : MonoBehaviour {

	static HUD_Scope _instance;
	public static HUD_Scope Instance { get { return _instance; } }
	public Image scopeImage;
	public GUI_Ingame ingameGUI;

	void Awake(){
		_instance = this;
	}

	public void SetScope(Sprite scope){
		scopeImage.sprite = scope;
		ingameGUI.scopeTexture = scopeImage;
		scopeImage.enabled = false;
		Level_Manager.Instance.onLevelLoaded += EnableScope;
	}

	public void EnableScope(){
		scopeImage.enabled = true;
	}
}
