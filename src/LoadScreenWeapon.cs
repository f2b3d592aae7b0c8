/*
 * Serializable weapon entry for a loading screen, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class LoadScreenWeapon {
	public int weaponID;
	public GameObject weaponSprite;
	public string weaponName;
}
