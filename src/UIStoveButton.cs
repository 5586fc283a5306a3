/*
 * Stove menu button that forwards clicks to UIStoveMenu; the sprite overload shows an item with a
 * frozen, hot or no status overlay, and the empty overload just shows the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStoveButton:UIButton
{
	Image image;
	UIStoveMenu menu;
	void Start()
	{
		image = GetComponent<Image>();
		menu = (UIStoveMenu)connectedUI;
	}
	
	protected override void OnUIButtonClick()
	{
		menu.ButtonProcessing(this);
	}
	
	public void EnabledButton(Sprite objectImage,ObjectState state)
	{
		gameObject.SetActive(true);
		// Fetched again because activating here can come before Start has cached the Image.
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
	
	public void EnabledButton()
	{
		gameObject.SetActive(true);
	}
	
	public void DisabledButton() => gameObject.SetActive(false);
	
}
