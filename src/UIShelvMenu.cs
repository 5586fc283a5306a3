/*
 * Shelf menu that mirrors a shelf's slots onto item buttons and the carried item onto one button,
 * then moves items between hands and shelf on click. SetupMenu must run first, since it casts IO
 * to Shelvs and caches it for UpdateMenu and ButtonProcessing. Each successful move redraws
 * through UpdateMenu, and closing disables every button before hiding the menu.
 */
using UnityEngine;

public class UIShelvMenu:UIObjectMenu
{
	[SerializeField] private UIButton[] itemButtons = new UIButton[16];
	[SerializeField] private UIButton carringItemButton;
	Shelvs shelv;
	
	
	

	public override void CloseMenu()
	{
		foreach(UIButton button in itemButtons)
		{
			button.DisabledButton();
		}
		carringItemButton.DisabledButton();
		gameObject.SetActive(false);
	}

	public override void SetupMenu()
	{
		shelv = (Shelvs)IO;
		for(int i =0;i<shelv.objectsOnShelvs.Length;i++)
		{
			if(shelv.objectsOnShelvs[i] != null)
			{
				itemButtons[i].EnabledButton(shelv.objectsOnShelvs[i]);
			}
		}
		if(user.currentCarringObject != null)
		{
			carringItemButton.EnabledButton(user.currentCarringObject);
		}
	}

	protected override void UpdateMenu()
	{
		// Unlike SetupMenu, empty slots are disabled here so a taken item's button disappears.
		for(int i =0;i<shelv.objectsOnShelvs.Length;i++)
		{
			if(shelv.objectsOnShelvs[i] != null)
			{
				itemButtons[i].EnabledButton(shelv.objectsOnShelvs[i]);
			}
			else itemButtons[i].DisabledButton();
		}
		if(user.currentCarringObject != null)
		{
			carringItemButton.EnabledButton(user.currentCarringObject);
		}
		else carringItemButton.DisabledButton();
	}
	
	public override void ButtonProcessing(UIButton button)
	{ 
		// Clicking the carried item stores it; hands are cleared only if the shelf accepted it.
		if(button == carringItemButton)
		{
			if(shelv.PutObjectOnShelv(user.currentCarringObject))
			{
				user.ClearCarringObject();
				UpdateMenu();
			}
				
			
		}
		else if(user.currentCarringObject == null)
		{
			for(int i = 0; i<itemButtons.Length;i++)
			{
				if(button == itemButtons[i])
				{
					user.TakeObject(shelv.objectsOnShelvs[i]);
					shelv.TakeObjectfromShelv(i);
					this.UpdateMenu();
					return;
				}
			}
		}
		else 
		{
			// A full shelf refuses the carried item, and the hands keep it.
			if(!shelv.PutObjectOnShelv(user.currentCarringObject)) return;
			user.ClearCarringObject();
			
			// Swap: the carried item is already shelved, then the clicked slot's item goes into
			// the hands.
			for(int i = 0; i<itemButtons.Length;i++)
			{
				if(button == itemButtons[i])
				{
					user.TakeObject(shelv.objectsOnShelvs[i]);
					shelv.TakeObjectfromShelv(i);
					this.UpdateMenu();
					return;
				}
			}
		}
		
	} 
	
	
	
}
