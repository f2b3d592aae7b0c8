/*
 * On click, increments the active spawn event ID, reloads the level, then hides the win screen and
 * fade plane.
 */
using UnityEngine;

public class GUI_Win_Next : MonoBehaviour
{
	public GUI_Win_Menu winMenu;
	
	public void OnClick()
	{
		Level_Manager.Instance.ChangeSpawnEvent( Level_Manager.Instance.ActiveSpawnEventID + 1);
		Level_Manager.Instance.OnLoadLevel();
		winMenu.HideMenu();
		GUI_FadePlane.Instance.HideGUI();
	}
}
