/*
 * Trash bin button that forwards clicks to its UITrashbinMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITrashbinButton:UIButton
{
	UITrashbinMenu menu;
	
	
	void Start()
	{
		menu = (UITrashbinMenu)connectedUI;
	}
	
	protected override void OnUIButtonClick()
	{
		menu.ButtonProcessing(this);
	}
	
	
}
