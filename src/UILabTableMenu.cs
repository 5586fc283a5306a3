/*
 * Drives a table with left, right and central slots that either mixes or separates, depending on
 * tableType. The hands button gives the held item to the table, which picks the slot. Each slot
 * button moves its item to the hands, naming the slot by string. The start button is shown only
 * when the slots fit the table's operation, and pressing it calls MixObject or SeparateObject.
 * Every successful action ends with UpdateMenu, which redraws all five buttons.
 */
using UnityEngine;

public class UILabTableMenu : UIObjectMenu
{
    [SerializeField] private UIButton inHandsButton;
    [SerializeField] private UIButton leftButton;
    [SerializeField] private UIButton rightButton;
    [SerializeField] private UIButton centralButton;
    [SerializeField] private UIButton startButton;

    private MixingTable table;

    public override void SetupMenu()
    {
        // The cast throws if the opened object is not a MixingTable.
        table = (MixingTable)IO;

        if (table.leftObject != null)
        {
            leftButton.EnabledButton(table.leftObject);
        }

        if (table.rightObject != null)
        {
            rightButton.EnabledButton(table.rightObject);
        }

        if (table.centralObject != null)
        {
            centralButton.EnabledButton(table.centralObject);
        }

        if (user.currentCarringObject != null)
        {
            inHandsButton.EnabledButton(user.currentCarringObject);
        }

        // SetupMenu only enables start, so start stays hidden for any table type not listed here.
        switch (table.tableType)
        {
            case TableTypes.mixing:
                // Mixing needs two inputs and a free place for the result: left and right filled,
                // central empty.
                if (table.leftObject != null && 
                    table.rightObject != null &&
                    table.centralObject == null)
                {
                    startButton.EnabledButton();
                }
                break;

            case TableTypes.separate:
                // Separating is the reverse: central filled, and both sides empty to receive the
                // parts.
                if (table.centralObject != null &&
                    table.leftObject == null &&
                    table.rightObject == null)
                {
                    startButton.EnabledButton();
                }
                break;
        }
        
    }
    
    public override void CloseMenu()
    {
        inHandsButton.DisabledButton();
        leftButton.DisabledButton();
        rightButton.DisabledButton();
        centralButton.DisabledButton();
        startButton.DisabledButton();

        gameObject.SetActive(false);
    }

    protected override void UpdateMenu()
    {
        if (table.leftObject != null) 
            leftButton.EnabledButton(table.leftObject);
        else
            leftButton.DisabledButton();

        if (table.rightObject != null) 
            rightButton.EnabledButton(table.rightObject);
        else
            rightButton.DisabledButton();

        if (table.centralObject != null) 
            centralButton.EnabledButton(table.centralObject);
        else
            centralButton.DisabledButton();

        if (user.currentCarringObject != null) 
            inHandsButton.EnabledButton(user.currentCarringObject);
        else
            inHandsButton.DisabledButton();
        // For a table type outside these two cases neither branch runs, so the start button keeps
        // its current state.
        switch (table.tableType)
        {
            case TableTypes.mixing:
                // Example: left and right filled with central empty shows start; once any one of
                // these conditions changes, start is hidden.
                if (table.leftObject != null &&
                    table.rightObject != null &&
                    table.centralObject == null)
                {
                    startButton.EnabledButton();
                }
                else
                    startButton.DisabledButton();
                break;

            case TableTypes.separate:
                if (table.centralObject != null &&
                    table.leftObject == null &&
                    table.rightObject == null)
                {
                    startButton.EnabledButton();
                }
                else
                    startButton.DisabledButton();
                break;
        }

    }

    

    public override void ButtonProcessing(UIButton button)
    {
        if (button == inHandsButton)
        {
            // The table chooses the slot for the held item; the hands are cleared only if the
            // table accepts it.
            if (table.PutObjectOnTable(user.currentCarringObject))
            {                
                user.ClearCarringObject();
                UpdateMenu();
            }
        }


        if (button == leftButton)
        {
            // The item goes to the hands first, and the slot is emptied only if the hands accept
            // it.
            if (user.TakeObject(table.leftObject))
            {
                // The slot names "left", "right" and "central" must match what TakeObjectFromTable
                // expects.
                table.TakeObjectFromTable("left");
                UpdateMenu();
            }
        }

        if (button == rightButton)
        {
            if (user.TakeObject(table.rightObject))
            {
                table.TakeObjectFromTable("right");
                UpdateMenu();
            }
        }

        if (button == centralButton)
        {
            if(user.TakeObject(table.centralObject))
            {
                table.TakeObjectFromTable("central");
                UpdateMenu();
            }
        }

        if (button == startButton)
        {
            // The same tableType that decided whether start is shown also decides which operation
            // runs.
            switch (table.tableType)
            {
                case TableTypes.mixing:
                    table.MixObject();
                    UpdateMenu();
                    break;

                case TableTypes.separate:
                    table.SeparateObject();
                    UpdateMenu();
                    break;
            }
        }
    }
}
