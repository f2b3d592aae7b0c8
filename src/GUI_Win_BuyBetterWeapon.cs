/*
 * End-of-level offer that shows one randomly chosen weapon icon and its name, and lets the player
 * accept or decline. Accepting spawns a shop loader, passes it the chosen index plus 2 and loads
 * the main menu scene. Declining calls Level_Manager.OnLoadLevel, hides the offer and fades out
 * the GUI. The offer starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GUI_Win_BuyBetterWeapon : MonoBehaviour {
	
	public GameObject[] buyWeaponMenu;
    public Text weaponNameLabel;
	public WeaponIcon[] weapons;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject shopLoaderPrefab;
	public int mainMenuLevelID;

	int _weaponRandom;

	/// <summary>
	/// Pairs a display name with its icon object; Serializable so the array can be filled in the
	/// inspector.
	/// </summary>
	[Serializable]
	public class WeaponIcon {
				public string name;	
				public GameObject sprite;			
	}

	// Use this for initialization
	void Start () {
		HideMenu ();
	}
	
	public void ShowMenu () {
		foreach(WeaponIcon wi in weapons) {
			wi.sprite.SetActive (false);
		}
		// The integer Range excludes its upper bound, giving 0 to Length-1; weapons must not be
		// empty.
		_weaponRandom = UnityEngine.Random.Range (0, weapons.Length);
		weapons [_weaponRandom].sprite.SetActive (true);
		weaponNameLabel.text = weapons [_weaponRandom].name;
		foreach (GameObject bgo in buyWeaponMenu) {
						bgo.SetActive (true);
		}
	}
	
	public void HideMenu () {
		foreach (GameObject bwm in buyWeaponMenu) {
						bwm.SetActive (false);
		}
	}
	
	public void YesPressed () {

		GameObject shopLoader = Instantiate (shopLoaderPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		GUI_GoToShop shopScript = shopLoader.GetComponent <GUI_GoToShop> ();
		// For example, the third icon (index 2) sets LoadedWeapon to 4.
		shopScript.LoadedWeapon = _weaponRandom + 2;
		SendStatistics ("spawn event " + Level_Manager.Instance.ActiveSpawnEventID.ToString (), " go to shop weapon " + weapons [_weaponRandom].name );
		HideMenu ();

		SceneManager.LoadScene (mainMenuLevelID);
	}
	
	public void NoPressed () {
		Level_Manager.Instance.OnLoadLevel ();
		HideMenu ();
		GUI_FadePlane.Instance.HideGUI ();		
	}
	
	void SendStatistics (string key, string value) {
        Dictionary<string, string> statistics = new Dictionary<string, string>();
        statistics.Add(key, value);
	}
}
