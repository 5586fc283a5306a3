/*
 * Drives the fridge menu, which has one slot, a hands button and a start button. Start shows only
 * while the fridge holds an item. The hands button puts the held item in, the slot button takes it
 * out, and start calls Frize. Each successful action refreshes the buttons with UpdateMenu.
 * SetupMenu only turns buttons on, so it relies on CloseMenu having hidden them all.
 */
using UnityEngine;

public class UIFregeMenu : UIObjectMenu
{
    [SerializeField] private UIButton inHandsButton;
    [SerializeField] private UIButton inFrigeButton;
    [SerializeField] private UIButton startButton;

    private Frige frige;

    public override void SetupMenu()
    {
        // The cast throws if the opened object is not a Frige.
        frige = (Frige)IO;

        if (frige.frigeObject != null)
        {
            inFrigeButton.EnabledButton(frige.frigeObject);
            startButton.EnabledButton();
        }

        if (user.currentCarringObject != null)
        {
            inHandsButton.EnabledButton(user.currentCarringObject);
        }
    }


    public override void CloseMenu()
    {
        inHandsButton.DisabledButton();
        inFrigeButton.DisabledButton();
        startButton.DisabledButton();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Start is hidden again once the fridge is emptied.
    /// </summary>
    protected override void UpdateMenu()
    {
        if (frige.frigeObject != null)
        {
            inFrigeButton.EnabledButton(frige.frigeObject);
            startButton.EnabledButton();
        }
        else
        {
            inFrigeButton.DisabledButton();
            startButton.DisabledButton();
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
            // The hands are cleared only when the fridge accepts the item.
            if (frige.PutObjectAtFrege(user.currentCarringObject))
            {
                user.ClearCarringObject();
                UpdateMenu();
            }
        }


        if (button == inFrigeButton)
        {
            // The fridge slot is emptied only after the hands accept its item.
            if (user.TakeObject(frige.frigeObject))
            {
                frige.TakeObjectFromFrige();
                UpdateMenu();
            }
        }

        if (button == startButton)
        {
            // The menu refreshes afterwards so it shows whatever Frize left in the slot.
            frige.Frize();
            UpdateMenu();
        }
    }
}
