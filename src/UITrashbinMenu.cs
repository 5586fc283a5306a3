/*
 * Trash bin menu with one button for the carried item; SetupMenu caches IO as Trahbin, and
 * clicking discards the item, clearing the hands only if the bin accepted it.
 */
using UnityEngine;

public class UITrashbinMenu:UIObjectMenu
{
	[SerializeField] private UIButton inHandsButton;
	Trahbin trashbin;
	
	
	public override void SetupMenu()
	{
		trashbin = (Trahbin)IO;
		if(user.currentCarringObject != null)
		{
			inHandsButton.EnabledButton(user.currentCarringObject);
		}
	}

	public override void CloseMenu()
	{
		inHandsButton.DisabledButton();
		gameObject.SetActive(false);
	}
	protected override void UpdateMenu()
	{
		// Hides the button once the hands are empty after a discard.
		if(user.currentCarringObject != null)
		{
			inHandsButton.EnabledButton(user.currentCarringObject);
		}
		else inHandsButton.DisabledButton();
	}
	
	public override void ButtonProcessing(UIButton button)
	{ 
		if(inHandsButton == button)
		{
			if(trashbin.PutObjectAtTrash(user.currentCarringObject))
			{
				user.ClearCarringObject();
				UpdateMenu();
			}
				
			
		}
		
		
	} 
	
	
}
