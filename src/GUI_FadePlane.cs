/*
 * Shows or hides one dimming object behind the menus, reached through Instance, which holds the
 * last of these components to wake.
 */
using UnityEngine;

// The dimming plane shown behind the menus.
public class GUI_FadePlane : MonoBehaviour
{
	static GUI_FadePlane _instance;
	public static GUI_FadePlane Instance { get { return _instance; } }

	public GameObject fadePlane;

	void Awake()
	{
		_instance = this;
	}

	public void ShowGUI()
	{
		fadePlane.SetActive(true);
	}

	public void HideGUI()
	{
		fadePlane.SetActive(false);
	}
}
