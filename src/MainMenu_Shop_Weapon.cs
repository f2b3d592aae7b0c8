/*
 * Holds one weapon's panel, buy and equip buttons and position tween. It keeps the weapon's
 * unlocked and equipped state in PlayerPrefs under keys built from weaponID. Equipping raises
 * onEquipWeapon and saves the ID, buying saves the unlock flag, and SetButtons shows buy or equip
 * to match.
 */
using UnityEngine;

public class MainMenu_Shop_Weapon : MonoBehaviour 
{
	public GameObject weaponParent;
	
	public MainMenu_Shop_EquipWeapon equipButton;
	public MainMenu_Shop_BuyBabeOutfit buyButton;
	public Animation positionTween;

	public int weaponID;
    public bool Equiped { get; set; }
	
	public event EventHandler onEquipWeapon;

	public void EquipWeapon()
	{
		// The event fires before the ID is saved. The menu's listener compares against its active
		// weapon, not the saved ID.
		OnEquipWeapon(this);
        equipButton.SetEquiped(true);

        PlayerPrefs.SetInt("equiped_weapon_id", weaponID);
        PlayerPrefs.Save();
	}

	public void BuyWeapon()
	{
        Debug.Log("Unlocking weapon(ID): " + weaponID + Time.time);

        // The key joins the prefix and the ID; for example, ID 2 gives unlocked_weapon_id2.
        PlayerPrefs.SetInt("unlocked_weapon_id" + weaponID, 1);
        PlayerPrefs.Save();

        SetButtons();
	}

    public void SetButtons()
    {
        // Only a stored 1 counts as unlocked. A missing key reads as 0, so the buy button shows.
        if (PlayerPrefs.GetInt("unlocked_weapon_id" + weaponID) == 1)
        {
            buyButton.gameObject.SetActive(false);
            buyButton.enabled = false;

            equipButton.gameObject.SetActive(true);
            equipButton.enabled = true;
        }
        else
        {
            buyButton.gameObject.SetActive(true);
            buyButton.enabled = true;

            equipButton.gameObject.SetActive(false);
            equipButton.enabled = false;
        }

        if (PlayerPrefs.GetInt("equiped_weapon_id") == weaponID)
        {
            equipButton.SetEquiped(true);
        }
        else
        {
            equipButton.SetEquiped(false);
        }
    }

    public void PlayTween()
    {
        positionTween.Play();
    }

    public void ResetTween()
    {
        positionTween.Rewind();
    }
    
	private void OnEquipWeapon(MainMenu_Shop_Weapon weapon)
	{
		if(onEquipWeapon!=null)
		{
			onEquipWeapon(weapon);
		}
	}
	
	#region delegates
	
	public delegate void EventHandler(MainMenu_Shop_Weapon weapon);
		
	#endregion
}
