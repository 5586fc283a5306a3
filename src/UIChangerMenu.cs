/*
 * Drives a changer that has an input slot, an output slot and a start button. The start button
 * shows while the input is filled and the output is empty. Slot buttons move items to the hands,
 * and the hands button puts the held item into the changer. After every successful action
 * UpdateMenu redraws all four buttons from the changer's and the user's current state.
 */
using UnityEngine;

public class UIChangerMenu : UIObjectMenu
{
    [SerializeField] private UIButton inHandsButton;
    [SerializeField] private UIButton inputButton;
    [SerializeField] private UIButton outputButton;
    [SerializeField] private UIButton startButton;

    private Changer changer;

    public override void SetupMenu()
    {
        changer = (Changer)IO;

        if (changer.changerInputObject != null)
        {
            inputButton.EnabledButton(changer.changerInputObject);
            startButton.EnabledButton();
        }

        // This check runs after the input check, so a filled output hides start even when the
        // input is also filled.
        if (changer.changerOutputObject != null)
        {
            outputButton.EnabledButton(changer.changerOutputObject);
            startButton.DisabledButton();
        }

        if (user.currentCarringObject != null)
        {
            inHandsButton.EnabledButton(user.currentCarringObject);
        }
    }


    public override void CloseMenu()
    {
        inHandsButton.DisabledButton();
        inputButton.DisabledButton();
        outputButton.DisabledButton();
        startButton.DisabledButton();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Start is hidden when the input slot is empty.
    /// </summary>
    protected override void UpdateMenu()
    {
        if (changer.changerInputObject != null)
        {
            inputButton.EnabledButton(changer.changerInputObject);
            startButton.EnabledButton();
        }
        else
        {
            inputButton.DisabledButton();
            startButton.DisabledButton();
        }

        // Example: with both slots filled, the input block enables start and this block turns it
        // off again.
        if (changer.changerOutputObject != null)
        {
            outputButton.EnabledButton(changer.changerOutputObject);
            startButton.DisabledButton();
        }
        else
        {
            outputButton.DisabledButton();
        }

        if (user.currentCarringObject != null)
            inHandsButton.EnabledButton(user.currentCarringObject);
        else
            inHandsButton.DisabledButton();
    }



    public override void ButtonProcessing(UIButton button)
    {
        if (button == inHandsButton)
        {
            // The changer decides whether to accept the held item; the hands are cleared only if
            // it does.
            if (changer.PutObjectAtChanger(user.currentCarringObject))
            {
                user.ClearCarringObject();
                UpdateMenu();
            }
        }


        if (button == inputButton)
        {
            if (user.TakeObject(changer.changerInputObject))
            {
                // The slot is named by string, so "input" and "output" must match what
                // TakeObjectFromChanger expects.
                changer.TakeObjectFromChanger("input");
                UpdateMenu();
            }
        }

        if (button == outputButton)
        {
            if (user.TakeObject(changer.changerOutputObject))
            {
                changer.TakeObjectFromChanger("output");
                UpdateMenu();
            }
        }

        if (button == startButton)
        {
            // The menu refreshes afterwards to show whatever the changer moved between its slots.
            changer.ChangeObject();
            UpdateMenu();
        }
    }
}
