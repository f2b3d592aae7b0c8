/*
 * Reads a write-only star count set by other code to choose between reloading the level and
 * swapping the win menu for the weapon popup.
 */
using UnityEngine;

public class GUI_Win_Retry : MonoBehaviour
{
	public GUI_Win_Menu winMenu;
	public GUI_Ingame inGameGUI;
	public GUI_Win_BuyBetterWeapon betterWeaponPopup;
	
	private int _starCount;
	
	public int StarCount
	{
		set
		{
			_starCount = value;
		}
	}
	
	public void OnClick()
	{
		// A count never set stays 0, so it takes the popup branch.
		if ( _starCount > 1 )
		{
			Level_Manager.Instance.OnLoadLevel();
			winMenu.HideMenu();
			GUI_FadePlane.Instance.HideGUI();
		}
		else
		{
			winMenu.HideMenu();
			betterWeaponPopup.ShowMenu();
		}
	}
}
