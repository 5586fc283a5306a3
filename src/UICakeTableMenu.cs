/*
 * Drives the cake table's one-slot menu. One button shows the held item and another shows the item
 * on the table, and a click moves the item one way or the other. After each successful move
 * UpdateMenu shows or hides both buttons. SetupMenu only turns buttons on, so it relies on
 * CloseMenu having turned them all off.
 */
using UnityEngine;

public class UICakeTableMenu : UIObjectMenu
{
    [SerializeField] private UIButton inHandsButton;
    [SerializeField] private UIButton atCakeTableButton;

    private CakeTable caketable;

    public override void SetupMenu()
    {
        // The cast throws if the opened object is not a CakeTable.
        caketable = (CakeTable)IO;

        if (caketable.cakeTableObject != null)
        {
            atCakeTableButton.EnabledButton(caketable.cakeTableObject);
        }

        if (user.currentCarringObject != null)
        {
            inHandsButton.EnabledButton(user.currentCarringObject);
        }
    }


    public override void CloseMenu()
    {
        inHandsButton.DisabledButton();
        atCakeTableButton.DisabledButton();

        gameObject.SetActive(false);
    }

    protected override void UpdateMenu()
    {
        if (caketable.cakeTableObject != null)
            atCakeTableButton.EnabledButton(caketable.cakeTableObject);
        else
            atCakeTableButton.DisabledButton();

        if (user.currentCarringObject != null)
            inHandsButton.EnabledButton(user.currentCarringObject);
        else
            inHandsButton.DisabledButton();
    }



    public override void ButtonProcessing(UIButton button)
    {
        if (button == inHandsButton)
        {
            // The hands are cleared only if the table accepts the item, so a refused item stays
            // held.
            if (caketable.PutObjectAtCakeTable(user.currentCarringObject))
            {
                user.ClearCarringObject();
                UpdateMenu();
            }
        }


        if (button == atCakeTableButton)
        {
            // The item goes to the hands first, and the table slot is emptied only if the hands
            // accept it.
            if (user.TakeObject(caketable.cakeTableObject))
            {
                caketable.TakeObjectFromCakeTable();
                UpdateMenu();
            }
        }
    }
}
