/*
 * Shelf slot button that forwards clicks to its UIShelvMenu and shows an item sprite with a
 * frozen, hot or no status overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShelItemButton:UIButton
{
	Image image;
	UIShelvMenu menu;
	void Start()
	{
		image = GetComponent<Image>();
		menu = (UIShelvMenu)connectedUI;
	}
	
	protected override void OnUIButtonClick()
	{
		menu.ButtonProcessing(this);
		Debug.Log("realy Click at " + this.gameObject.name);
	}
	
	public void EnabledButton(Sprite objectImage,ObjectState state)
	{
		gameObject.SetActive(true);
		// Fetched again because activating the object here can come before Start has run and
		// cached the Image.
		image = GetComponent<Image>();
		image.sprite = objectImage;
		if(state == ObjectState.freze)
		{
			statusImage.enabled = true;
			statusImage.sprite = freezeStatusImage;
		}
		else if(state == ObjectState.hot)
		{
			statusImage.enabled = true;
			statusImage.sprite = hotStatusImage;
		}
		else
		{
			statusImage.enabled = false;
			statusImage.sprite = null;
		}
	}
	
	public void DisabledButton() => gameObject.SetActive(false);
}
