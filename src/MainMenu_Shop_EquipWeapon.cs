/*
 * An equip button for one shop weapon: a click asks the weapon to equip itself, and SetEquiped
 * relabels it and disables it while that weapon is equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Shop_EquipWeapon : MonoBehaviour 
{
	public MainMenu_Shop_Weapon weapon;
	public Text buttonLabel;
	public Button button;
	
	public void OnClick()
	{
		weapon.EquipWeapon();
	}
	
	public void SetEquiped(bool equiped)
	{
		if(equiped)
		{
			buttonLabel.text = "equipped";
			button.interactable = false;
		}
		else
		{
			buttonLabel.text = "equip";
			button.interactable = true;
		}
	}
}
