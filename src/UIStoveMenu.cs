/*
 * Stove menu with three buttons: the carried item, the item in the stove and start. SetupMenu
 * casts IO to Stove and caches it for the other methods, so it must run first. Each click acts on
 * the stove or the hands and then redraws through UpdateMenu.
 */
using UnityEngine;

public class UIStoveMenu:UIObjectMenu
{
	[SerializeField] private UIButton inHandsButton;
	[SerializeField] private UIButton inStoveButton;
	[SerializeField] private UIButton startButton;
	Stove stove;
	
	public override void SetupMenu()
	{
		stove = (Stove)IO;
		if(stove.stoveObject !=null)
		{
			inStoveButton.EnabledButton(stove.stoveObject);
			startButton.EnabledButton();
		}
		if(user.currentCarringObject != null)
		{
			inHandsButton.EnabledButton(user.currentCarringObject);
		}
	}

	public override void CloseMenu()
	{
		inHandsButton.DisabledButton();
		inStoveButton.DisabledButton();
		startButton.DisabledButton();
		gameObject.SetActive(false);
	}
	/// <summary>
	/// The start button is hidden again once the stove is emptied.
	/// </summary>
	protected override void UpdateMenu()
	{
		if(stove.stoveObject != null)
		{
			inStoveButton.EnabledButton(stove.stoveObject);
			startButton.EnabledButton();
		}
		else
		{
			inStoveButton.DisabledButton();
			startButton.DisabledButton();
		}
		

		if(user.currentCarringObject != null)
		{
			inHandsButton.EnabledButton(user.currentCarringObject);
		}
		else inHandsButton.DisabledButton();
	}
	
	public override void ButtonProcessing(UIButton button)
	{ 
		if(button == inHandsButton)
		{
			// Hands are cleared only when the stove accepts the item, so a refused item stays
			// carried.
			if(stove.PutObjectAtStove(user.currentCarringObject))
			{
				user.ClearCarringObject();
				UpdateMenu();
			}
				
			
		}
		if(button == inStoveButton)
		{
			// The stove is emptied only after the hands took its item.
			if(user.TakeObject(stove.stoveObject))
			{
				stove.TakeObjectFromStove();
				this.UpdateMenu();
			}
		}
		if(button == startButton)
		{
			stove.Hot();
			UpdateMenu();
		}
		
	} 
	
	
}
