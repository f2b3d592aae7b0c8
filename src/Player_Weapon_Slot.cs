/*
 * Spawns the rifle chosen by a saved preference and attaches it, together with the aim camera,
 * under this slot. Start picks the prefab and instantiates it. The next Update parents the weapon
 * to the slot, snaps the aim camera to the weapon's position and rotation, parents the camera to
 * the weapon and resets the camera, after which the script disables itself.
 */
using UnityEngine;

[System.Serializable]
public class SelectableWeapons
{
    public int weaponID;
    public GameObject weaponPrefab;
}

public class Player_Weapon_Slot : MonoBehaviour
{
    public SelectableWeapons[] weapons;
    public int activeSelectionID;

    GameObject _weaponInstance;
    bool _weaponSet;

    void Start()
    {
        //get weapon id
        if (PlayerPrefs.HasKey("equiped_weapon_id"))
        {
            // A saved equiped_weapon_id replaces the activeSelectionID set in the inspector.
            activeSelectionID = PlayerPrefs.GetInt("equiped_weapon_id");
        }

        GameObject weaponToInstantiate = null;
        
        //which weapon instance to create
        foreach (SelectableWeapons weapon in weapons)
        {
            // The first entry with a matching ID wins; any later duplicates are ignored.
            if (weapon.weaponID == activeSelectionID)
            {
                weaponToInstantiate = weapon.weaponPrefab;
                break;
            }
        }

        //instantiate weapon prefab
        _weaponInstance = Instantiate(weaponToInstantiate, transform.position, transform.rotation) as GameObject;
    }

    void Update()
    {
        if (_weaponSet)
        {
            enabled = false;
            return;
        }

        //check if weapon has been instantiated
        if (_weaponInstance != null)
        {
            //set weapon parent transform
            _weaponInstance.transform.parent = transform;

            //change aim cameras to match weapon projectile start position
            Player_Camera.Instance.aimCamera.transform.position = _weaponInstance.transform.position;
            Player_Camera.Instance.aimCamera.transform.rotation = _weaponInstance.transform.rotation;

            //parent them together
            Player_Camera.Instance.aimCamera.transform.parent = _weaponInstance.transform;

            //reset camera
            Player_Camera.Instance.ResetCamera();

            _weaponSet = true;
        }
    }
}
