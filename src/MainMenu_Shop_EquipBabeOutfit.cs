/*
 * Forwards an equip click to its outfit and shows whether that outfit is equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Shop_EquipBabeOutfit : MonoBehaviour 
{
    public MainMenu_Shop_BabeOutfit outfit;
	public Text buttonLabel;
	public Button button;
	
	public void OnClick()
	{
		outfit.EquipOutfit();
	}
	
	public void SetEquiped(bool equiped)
	{
		if(equiped)
		{
			buttonLabel.text = "equipped";
			// A non-interactive button stops an equipped outfit from being equipped again.
			button.interactable = false;			
		}
		else
		{
			buttonLabel.text = "equip";
			button.interactable = true;			
		}
	}
}
