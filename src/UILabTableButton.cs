/*
 * Sends its clicks to the lab table menu and can show a plain sprite with a state icon. Its
 * EnabledButton and DisabledButton hide the base methods, so calls made through a UIButton
 * reference run the base versions.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILabTableButton : UIButton
{
    
    private Image image;
    private UILabTableMenu menu;

    void Start()
    {
        image = GetComponent<Image>();
        // The cast throws if the connected menu is not a UILabTableMenu.
        menu = (UILabTableMenu)connectedUI;
    }

    protected override void OnUIButtonClick()
    {
        menu.ButtonProcessing(this);
    }

    public void EnabledButton(Sprite objectImage, ObjectState state)
    {
        gameObject.SetActive(true);
        // It is fetched again here because an object first activated by this call has not run
        // Start yet.
        image = GetComponent<Image>();

        image.sprite = objectImage;
        if (state == ObjectState.freze)
        {
            statusImage.enabled = true;
            statusImage.sprite = freezeStatusImage;
        }
        else if (state == ObjectState.hot)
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

    public void DisabledButton()
    {
        gameObject.SetActive(false);
    }
}
