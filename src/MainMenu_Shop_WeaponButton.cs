/*
 * A shop list button for one weapon. Clicking raises onButtonClick with its weapon and greys its
 * background. The menu then repaints it through ResetButton, SetLabelColor or ResetLabelColor,
 * using the saved equipped weapon ID and the current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Shop_WeaponButton : MonoBehaviour 
{
	public Text label;
    public Image buttonBG;
	public MainMenu_Shop_Weapon weapon;
	
    public Color defaultTextColor = Color.white;
    public Color equipedTextColor = Color.magenta;

    public Color defaultButtonColor = Color.yellow;
    public Color selectedButtonColor = Color.gray;
    
    public event EventHandler onButtonClick;
	
	void Start () 
    {
	
	}

	public void OnClick()
	{
        // The event fires first, so the menu's reset of every button runs before this button takes
        // the selected background.
        OnButtonClick(weapon);
        buttonBG.color = selectedButtonColor;
	}
	
	public void ResetButton()
	{
		// Both branches restore the default background; only the text colour shows whether this
		// weapon is equipped.
		if(PlayerPrefs.GetInt("equiped_weapon_id")==weapon.weaponID)
		{
            label.color = equipedTextColor;
            buttonBG.color = defaultButtonColor;
		}
		else
		{
            label.color = defaultTextColor;
            buttonBG.color = defaultButtonColor;
		}
	}
	
	public void SetLabelColor(bool selected)
	{
		if(selected)
		{
            label.color = equipedTextColor;
            buttonBG.color = selectedButtonColor;
		}
		else
		{
            label.color = equipedTextColor;
            buttonBG.color = defaultButtonColor;
		}
	}
	
	public void ResetLabelColor(bool selected)
	{
        if (selected)
        {
            label.color = defaultTextColor;
            buttonBG.color = selectedButtonColor;
        }
        else
        {
            label.color = defaultTextColor;
            buttonBG.color = defaultButtonColor;
        }
	}

	private void OnButtonClick(MainMenu_Shop_Weapon weapon)
	{
		if(onButtonClick!=null)
		{
			onButtonClick(weapon);		
		}
	}
	
	#region delegates
	
	public delegate void EventHandler(MainMenu_Shop_Weapon weapon);
		
	#endregion
}
