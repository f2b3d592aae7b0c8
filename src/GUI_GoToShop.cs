using UnityEngine;
using System.Collections;

// Made by the win menu's better-weapon popup: survives the load of the main menu, then opens
// the shop on the offered weapon and removes itself.
public class GUI_GoToShop : MonoBehaviour
{
	public int LoadedWeapon { get; set; }

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	IEnumerator Start()
	{
		MainMenu_Shop_Menu shop = null;

		while (shop == null)
		{
			yield return null;
			shop = FindObjectOfType(typeof(MainMenu_Shop_Menu)) as MainMenu_Shop_Menu;
		}

		// One more frame so the shop's own Start has run.
		yield return null;

		MainMenu_Menu mainMenu = FindObjectOfType(typeof(MainMenu_Menu)) as MainMenu_Menu;

		if (mainMenu != null)
		{
			mainMenu.HideMenu();
		}

		shop.ShowMenu();
		shop.weaponButtons[LoadedWeapon].OnClick();

		Destroy(gameObject);
	}
}
