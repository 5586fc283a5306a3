using UnityEngine;

public class UICakerMenu : UIObjectMenu
{
    [SerializeField] private UIButton startButton;

    private Caker caker;

    /// <summary>
    /// The start button shows only while the caker reports that all four tables hold an item.
    /// </summary>
    public override void SetupMenu()
    {
        caker = (Caker)IO;

        if (caker.CheckTableObject())
        {
            startButton.EnabledButton();
        }
    }


    public override void CloseMenu()
    {
        startButton.DisabledButton();

        gameObject.SetActive(false);
    }

    protected override void UpdateMenu()
    {
        if (caker.CheckTableObject())
        {
            startButton.EnabledButton();
        }
        else
        {
            startButton.DisabledButton();
        }
    }



    /// <summary>
    /// The menu is refreshed after baking so the start button reflects the new table state.
    /// </summary>
    public override void ButtonProcessing(UIButton button)
    {
        if (button == startButton)
        {
            caker.MakeCake();
            UpdateMenu();
        }
    }
}
