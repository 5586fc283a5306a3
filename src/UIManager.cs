/*
 * Tracks one open object menu statically; closing it also clears the menu-open input flag.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{	
	private static UIObjectMenu openMenu;

	public static void SetOpenMenu(UIObjectMenu currentMenu) => openMenu = currentMenu;

	public static void CloseOpenMenu()
	{
		if(openMenu != null)
		{
			openMenu.CloseMenu();
			openMenu = null;
			InputManager.isMenuIsOpen = false;
		}
	}
}
